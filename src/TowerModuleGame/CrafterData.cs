/*
 * Crafter that charges a scaled price and queues the same quantity on the inherited
 * substanceCreated holder. CurrentMax picks either a step from amounts, indexed by craftAmount, or
 * a custom maxAmount flagged by currentlyMax. ReturnFullPrice and Craft read the same flag, so the
 * quantity charged and the quantity queued match.
 */
using System.Collections.Generic;
using UnityEngine;
namespace TowerModuleGame
{
    [CreateAssetMenu(fileName = "CrafterData", menuName = "Scriptable Objects/CrafterData")]
    public class CrafterData : FactoryData
    {
        public Price craftPrice;
        public bool unlockedBatching;
        public bool currentlyMax;
        public long craftAmount;
        public long maxAmount;
        public long[] amounts;

        public bool Craft()
        {
            Price priceToBuy = ReturnFullPrice();

            // If the scaled price cannot be met, nothing is paid or queued.
            if (!priceToBuy.CanAfford(0))
            {
                return false;
            }

            priceToBuy.BuyUnit(0);

            if (currentlyMax == false)
            {
                substanceCreated.AmountToCreateChanged(amounts[craftAmount]);
            }

            if (currentlyMax)
            {
                substanceCreated.AmountToCreateChanged(maxAmount);
            }

            return true;
        }

        public void CurrentMax()
        {
            var affordableCounts = new List<long>();

            foreach (var entry in craftPrice.entries)
            {
                // Whole units each input's ore covers: ore 250 at price 5 gives 50.
                affordableCounts.Add((long)System.Math.Floor((entry.ore.Value / entry.price)));
            }

            var min = MathUtils.GetMinimum(affordableCounts);

            // Enough for the last step means that step is used: min 120 with amounts ending in 100
            // picks 100.
            if (min >= amounts[amounts.Length - 1])
            {
                currentlyMax = false;
                maxAmount = amounts[amounts.Length - 1];
                craftAmount = amounts.Length - 1;
                return;
            }

            // Fewer than two affordable units falls back to the first step.
            if (min < 2)
            {
                currentlyMax = false;
                craftAmount = 0;
                return;
            }

            // Otherwise the affordable count itself becomes the quantity, for example 50 when the
            // last step is 100.
            if (min < amounts[amounts.Length - 1])
            {
                currentlyMax = true;
                maxAmount = min;
            }
        }

        public Price ReturnFullPrice()
        {
            Price price = new Price();
            price.entries = new List<PriceEntry>(craftPrice.entries.Count);
            for (int i = 0; i < craftPrice.entries.Count; i++)
            {
                price.entries.Add(new PriceEntry());
                price.entries[i] = new PriceEntry();

                if (currentlyMax == false)
                {
                    // Each entry keeps its ore holder, and its price is multiplied by the chosen
                    // quantity: price 5 with step 10 costs 50.
                    price.entries[i].price = craftPrice.entries[i].price * amounts[craftAmount];
                }

                if (currentlyMax == true)
                {
                    price.entries[i].price = craftPrice.entries[i].price * maxAmount;
                }

                price.entries[i].ore = craftPrice.entries[i].ore;
                price.entries[i].increment = 1;
            }

            return price;
        }
    }
}
