/*
 * Unlockable converter asset that pairs an ore holder with gold and trade values; CanTrade only
 * compares the ore against tradeValue and changes nothing.
 */
using UnityEngine;
namespace TowerModuleGame
{
    [CreateAssetMenu(fileName = "CashConverters", menuName = "Scriptable Objects/CashConverters")]
    public class CashConverters : UnlockedClass
    {
       
        public long startGoldAmount;
        public long goldAmount;
        public FloatHolder ore;
        public long startTradeValue;
        public long tradeValue;
        public OreMultipliers oreMultipliers;
        public LocalString converterName;
        public bool CanTrade()
        {
            // Equal amounts pass: ore 500 with tradeValue 500 returns true.
            if (ore.Value >= tradeValue)
            {
                return true;
            }

            return false;
        }
    }
}
