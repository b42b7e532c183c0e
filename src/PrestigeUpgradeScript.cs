using TMPro;
using UnityEngine;
using UnityEngine.Events;
/// <summary>
/// Upgrade to be bought with prestige
/// </summary>
public class PrestigeUpgradeScript : MonoBehaviour
{
    [SerializeField] //prestige level scriptable object
    private PrestigeLevel prestigeLevel;
    [SerializeField] //function called when needed
    private UnityEvent DoUpgrade;
    [SerializeField] //function to revert it when needed
    private UnityEvent UndoUpgrade;
    [SerializeField] //Assigns unique id 
    private AssignHashVectors assign;
    private bool bought;
    private int prestigeNumber;
    private bool didUpgrade;
    private void Awake()
    {
        didUpgrade = false;
        bought = false;
        prestigeLevel.levelChanged += PrestigeChange;
        Vector2 pos = new Vector2(Mathf.Round(assign.transform.position.x), Mathf.Round(assign.transform.position.y)); // assign.pos is set only in its Start
        if (SaveManager.instance.prestigeUpgrades.ContainsKey(pos))
        {
            prestigeNumber = SaveManager.instance.prestigeUpgrades[pos];
            // prestigeLoaded stays false until the first Start. So each saved upgrade raises
            // prestige only while the first scene's Awakes run, not again on later loads.
            if (!SaveManager.instance.prestigeLoaded)
            {
                prestigeLevel.IncreasePrestige();
            }
            didUpgrade = prestigeLevel.currentLevel >= prestigeNumber; //a loaded save already holds its effect
            bought = true;
        }
    }

    private void OnDestroy()
    {
        prestigeLevel.levelChanged -= PrestigeChange;
    }

    private void Start()
    {
        // Applies or undoes the effect to match the level at startup.
        PrestigeChange(prestigeLevel.currentLevel);
        SaveManager.instance.prestigeLoaded = true;
    }

    /// <summary>
    /// DO NOT USE
    /// </summary>
    public void WhenBought()
    {
        if (bought)
        {
            return;
        }
        prestigeLevel.IncreasePrestige();
        // The threshold is maxLevel as it stands after IncreasePrestige. The upgrade takes effect
        // once the chosen level reaches it.
        prestigeNumber = prestigeLevel.maxLevel;
        // Dictionary.Add throws on a duplicate key. The bought check keeps this instance from
        // adding twice.
        SaveManager.instance.prestigeUpgrades.Add(assign.pos, prestigeNumber);
        bought = true;
    }

    private void PrestigeChange(int currentPrestige)
    {
        if (!bought)
        {
            return;
        }
        // didUpgrade makes DoUpgrade and UndoUpgrade strictly alternate, so an effect is never
        // applied or reverted twice in a row.
        if (currentPrestige >= prestigeNumber && !didUpgrade)
        {
            DoUpgrade?.Invoke();
            didUpgrade = true;
        }
        else if (currentPrestige < prestigeNumber && didUpgrade)
        {
            UndoUpgrade?.Invoke();
            didUpgrade = false;
        }
    }
}
