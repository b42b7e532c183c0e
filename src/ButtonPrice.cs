/*
 * Handles clicks on an upgrade button with a leveled price. A click is refused while any
 * prerequisite UnlockedClass is locked; otherwise it either fills all levels for free when the
 * debug flag is set, or pays the current level's price and buys one level. Each purchase invokes
 * bought and stores the level in SaveManager's upgrades slot at assign.pos. The first level fires
 * unlock, and reaching maxUpgrade plays the completion sound and bumps the shared
 * completed-upgrade counter.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonPrice : MonoBehaviour
{
    [SerializeField] public Price price;
    [SerializeField] public UnityEvent bought;
    [SerializeField] public UnityEvent unlock;
    [SerializeField] private AssignHashVectors assign;
    [SerializeField] private BoolHolder debuggingUpgrades;
    [SerializeField] private UpgradeClick upgradeClick;
    [SerializeField] UnlockedClass[] itemsThatNeedUnlocked;

    [SerializeField] private IntHolder upgradesUnlocked;

    /// <summary>
    /// Number of levels this upgrade has; IsMaxxed becomes true once upgradesBought reaches it, so
    /// 0 means maxed from the start.
    /// </summary>
    [Range(0, 60)]
    public int maxUpgrade;
    public int upgradesBought;
    public int previousUpgrade = -3;

    public void ButtonClick()
    {

        if (UpgradeLocked())
        {
            upgradeClick.PlayRedCannotBuy();
            return;
        }
        if (debuggingUpgrades.Value)
        {
            if (IsMaxxed())
            {
                upgradeClick.PlayMaxCannotBuy();
                return;
            }
            while (upgradesBought < maxUpgrade)
            {
                upgradesBought++;
                bought.Invoke();
            }
            unlock.Invoke();
            upgradeClick.PlayComplete();
            UpdateUpgradeAchievement();
            SaveManager.instance.upgrades[assign.pos] = upgradesBought;
            return;
        }
        // When maxed, the max sound wins over the red one even if the next level is unaffordable.
        if (!price.CanAfford(upgradesBought) && !IsMaxxed())
        {
            upgradeClick.PlayRedCannotBuy();
            return;
        }
        if (IsMaxxed())
        {
            upgradeClick.PlayMaxCannotBuy();
            return;
        }
        // The price is read at the current level before incrementing, so the first purchase pays
        // the level-0 cost.
        price.BuyUnit(upgradesBought);
        previousUpgrade = upgradesBought;
        upgradesBought++;
        bought.Invoke();
        SaveManager.instance.upgrades[assign.pos] = upgradesBought;

        if (!IsMaxxed()) { upgradeClick.PlayBought(); }
        if (upgradesBought == 1) { unlock.Invoke(); }

        // previousUpgrade holds the level before this purchase, so this runs on the purchase that
        // reaches maxUpgrade.
        if (IsMaxxed() && upgradesBought - 1 == previousUpgrade)
        {
            Debug.Log("called");
            upgradeClick.PlayComplete();
            UpdateUpgradeAchievement();
        }
    }

    void UpdateUpgradeAchievement()
    {
        upgradesUnlocked.Value++;

        // Completionist unlocks once the shared counter reaches 370 completed upgrades.
        if (upgradesUnlocked.Value >= 370)
        {
            if (!AchievementsScript.IsThisAchievementUnlocked("Completionist"))
            {
                AchievementsScript.UnlockAchievement("Completionist");
            }
        }


    }
    public bool IsMaxxed()
    {
        if (upgradesBought < maxUpgrade) { return false; }
        else { return true; }
    }

    public bool UpgradeLocked()
    {
        foreach (var item in itemsThatNeedUnlocked)
        {
            if (!item.unlocked) 
            {
                return true;
            }
        }

        return false;
    }
}
