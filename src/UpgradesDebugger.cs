/*
 * An edit-mode helper driven by inspector toggles. Because of ExecuteInEditMode, Update also runs
 * in the editor. Ticking activateUpgrades reactivates each object in upgrades, and ticking run
 * calls Find once; each toggle switches itself off after its action. Find deactivates any scanned
 * object that carries a component of a type listed in disables. It also deactivates any object
 * whose IncreaseSomethingBy has an increaseWhat missing from upgradeActive. DisableUpgrades, run
 * from the context menu, deactivates each object in upgrades.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class UpgradesDebugger : MonoBehaviour
{
    [SerializeField]
    private bool run;
    [SerializeField]
    private ScriptType[] disables;
    [SerializeField]
    private IncreaseSomethingBy.Upgrade[] upgradeActive;

    [SerializeField]
    private bool activateUpgrades;
    [SerializeField]
    private GameObject[] upgrades;
    private void Update()
    {
        if (activateUpgrades)
        {
            foreach (var g in upgrades)
            {
                g.SetActive(true);
            }
            activateUpgrades = false;
        }

        if (!run)
        {
            return;
        }
      
        Find();
        run = false;

    }

    public void Find()
    {
        // By default FindObjectsByType skips inactive objects, so objects that are already
        // disabled are not checked.
        foreach (GameObject g in FindObjectsByType<GameObject>(FindObjectsSortMode.None))
        {
            foreach (ScriptType scriptType in disables)
            {
                // The break stops after the first matching type, since one match is enough to
                // disable the object.
                if (g.GetComponent(ReturnType(scriptType)) != null)
                {
                    g.SetActive(false);
                    break;
                }
            }

            // This check still runs on an object that was just disabled above; objects without the
            // component are left as they are.
            IncreaseSomethingBy increaser = g.GetComponent<IncreaseSomethingBy>();
            if (increaser == null)
            {
                continue;
            }

            bool doIt = false;
            foreach (var upgrade in upgradeActive)
            {
                if (upgrade == increaser.increaseWhat)
                {
                    doIt = true;
                }
            }

            if (!doIt)
            {
                g.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Maps each enum value to a component type by name, so the order of the enum members does not
    /// matter. Unmatched values return null.
    /// </summary>
    private Type ReturnType(ScriptType script)
    {
        switch (script)
        {
            case ScriptType.IncreaseSomething:
                return typeof(IncreaseSomethingBy);
            case ScriptType.IncreaseOreSpawn:
                return typeof(IncreaseOreSpawn);
            case ScriptType.IncreaseTargetNumber:
                return typeof(IncreaseTargetNumber);
            case ScriptType.IncreaseTargetRange:
                return typeof(IncreaseTargetRange);
            case ScriptType.PrestigeUpgrades:
                return typeof(PrestigeUpgradeScript);
        }

        return null;
    }

    [ContextMenu("DisableUpgrades")]
    public void DisableUpgrades()
    {
        foreach (var g in upgrades)
        {
            g.SetActive(false);
        }
    }

    public enum ScriptType
    {
        IncreaseSomething,
        IncreaseTargetNumber,
        IncreaseOreSpawn,
        IncreaseTargetRange,
        PrestigeUpgrades
    }
}
