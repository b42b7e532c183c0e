/*
 * Fills a fixed row of ore display slots in one of three modes chosen in the inspector. In
 * OreChanged and OreValue mode, every FixedUpdate offers each ore with a positive oreChange or
 * Value to DisplayOre. DisplayOre leaves an ore that is already shown and otherwise puts it in the
 * first empty slot. In OrePrice mode the slots are redrawn only when the upgrade price event
 * fires. Awake zeroes every ore's oreChange and clears the slots first.
 */
using TMPro;
using UnityEngine;

public class OreManager : MonoBehaviour
{
    private enum OreType { OreChanged, OreValue, OrePrice }
    [SerializeField] private DisplayOre[] oreDisplays;
    [SerializeField] private FloatHolder[] allOres;
    [SerializeField] private OreType oreType;
    [SerializeField] private PriceEvent upgradePrice;
    [SerializeField] private ShopManager shopManager;

    /// <summary>
    /// Only OrePrice mode subscribes, and OnDestroy checks the same mode so the unsubscribe
    /// matches.
    /// </summary>
    private void Awake() {
        ResetOreChanges();
        if (oreType != OreType.OrePrice) return;
        upgradePrice.Value += ShowPrices;
    }
    private void FixedUpdate()
    {
        switch (oreType)
        {
            case OreType.OreChanged:
                OreChanges();
                return;
            case OreType.OreValue:
                OreValue();
                return;
        }
    }

    public void ResetOreChanges()
    {
        foreach (FloatHolder ore in allOres)
        {
            ore.oreChange = 0;
        }
        foreach (DisplayOre disOre in oreDisplays)
        {
            disOre.ResetDisplay();
        }
    }

    public void ResetDisplays()
    {
        foreach (DisplayOre disOre in oreDisplays)
        {
            disOre.ResetDisplay();
        }
    }

    private void OreChanges()
    {
        foreach (FloatHolder ore in allOres)
        {
            if (ore.oreChange <= 0)
            {
                continue;
            }

            DisplayOre(ore);
            
        }
    }
    private void OreValue()
    {
        foreach (FloatHolder ore in allOres)
        {
            if (ore.Value <= 0)
            {
                continue;
            }

            DisplayOre(ore);

        }
    }

    /// <summary>
    /// Clears every slot, then fills slots in entry order; each entry takes the next index, so a
    /// price must not have more entries than there are slots.
    /// </summary>
    public void ShowPrices(Price price)
    {
        foreach (DisplayOre disOre in oreDisplays)
        {
            disOre.ResetDisplay();
        }
        int tracker = 0;

        foreach (PriceEntry pricing in price.entries)
        {
            oreDisplays[tracker].SetPrice(pricing);
            tracker++;
        }
    }

    /// <summary>
    /// With no free slot the ore is not shown, but FixedUpdate retries it every tick until some
    /// slot's IsDisplaying returns null.
    /// </summary>
    private void DisplayOre(FloatHolder newOre)
    {
        foreach (DisplayOre disOre in oreDisplays)
        {
            if (disOre.IsDisplaying() == newOre)
            {
                return;
            }
        }

        foreach (DisplayOre disOre in oreDisplays)
        {
            if (disOre.IsDisplaying() == null)
            {
                disOre.ChangeOreDisplay(newOre);
                return;
            }
        }
        return;
    }

    private void OnDestroy()
    {
        if (oreType != OreType.OrePrice) return;
        upgradePrice.Value -= ShowPrices;
    }
}
