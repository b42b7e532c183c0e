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
        foreach (GameObject g in FindObjectsByType<GameObject>(FindObjectsSortMode.None))
        {
            foreach (ScriptType y in disables)
            {
                Type z = ReturnType(y);
                if (g.GetComponent(z) != null)
                {
                    g.SetActive(false);
                    break;
                }
            }

            IncreaseSomethingBy temp = g.GetComponent<IncreaseSomethingBy>();
            if (temp == null)
            {
                continue;
            }

            bool doIt = false;
            foreach (var n in upgradeActive)
            {
                if (n == temp.increaseWhat)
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
