/*
 * Models a leveled cost made of several resource entries, where an entry's cost at level n is
 * ceil(price × increment^n); price 100, increment 1.15 and level 3 cost 153. isOre chooses whether
 * the check and the deduction use each holder's Value or its amountToCreate. CanAfford needs every
 * entry covered, and BuyUnit deducts without checking, so callers such as ButtonPrice check first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[Serializable]
public class PriceEntry
{
    public FloatHolder ore;
    public long price;
    public double increment;
}
[Serializable]
public class Price
{
    public List<PriceEntry> entries;
    public bool isOre;

    public bool CanAfford(int unitsBought)
    {
        if (!isOre)
        {
            foreach (var entry in entries)
            {
                if (entry.ore.Value < (long)Math.Ceiling(entry.price * Math.Pow(entry.increment, unitsBought)))
                    return false;
            }
        }
        if (isOre)
        {
            foreach (var entry in entries)
            {
                if (entry.ore.amountToCreate < (long)Math.Ceiling(entry.price * Math.Pow(entry.increment, unitsBought)))
                    return false;
            }
        }
        return true;
    }

    public void BuyUnit(int unitsBought)
    {
        if (!isOre)
        {
            foreach (var entry in entries)
            {
                entry.ore.ValueChanged(-(long)System.Math.Ceiling(entry.price * Math.Pow(entry.increment, unitsBought)));
            }
        }
        if (isOre)
        {
            foreach (var entry in entries)
            {
                entry.ore.AmountToCreateChanged(-(long)Math.Ceiling(entry.price * Math.Pow(entry.increment, unitsBought)));
            }
        }
    }

    /// <summary>
    /// Cost of one entry at a level, for display; index must be within entries.
    /// </summary>
    public long ShowPrice(int unitsBought, int index)
    {
        return (long)Math.Ceiling(entries[index].price * Math.Pow(entries[index].increment, unitsBought));
    }
}
