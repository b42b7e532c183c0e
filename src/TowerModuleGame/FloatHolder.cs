/*
 * Resource holder for one ore or bar type: Value is the stored total, amountToCreate is a queue
 * that FactoryData turns into Value, and oreChange is a running gain. ChangeValue applies crit,
 * world, prestige and bonus multipliers and adds the result to both oreChange and the queue.
 * ValueChanged and AmountToCreateChanged update their totals and raise their events. Multipliers
 * come from the selected NewWorld, so world must be assigned.
 */
using UnityEngine;

namespace TowerModuleGame
{
    [CreateAssetMenuAttribute(fileName = "FloatHolder", menuName = "Scriptable Objects/FloatHolder")]
    public class FloatHolder : UnlockedClass
    {
        public double Value;
        public Sprite OreSprite;
        public Sprite RawOreSprite;
        public Color color;
        public double oreChange;
        public double amountToCreate;
        public Sprite blockSprite;
        public long barConversion;
        public Texture oreTex;
        public OreGainEvent oreGainEvent;
        public System.Action ValueChange;
        public System.Action OnAmountToCreateChanged;
        public long oreDrop;
        public long oreCollection;
        public long startOreTime;
        public float oreTime;
        public float oreCritChance;
        public long oreCritMultiplier;
        public long prestigeOreBonus;
        public int id;
        public CurrentWorld world;
        public OreMultipliers multipliers;
        public float oreHealth;
        public Sprite unkownSprite;
        public Sprite unkownBarSprite;
        public UnlockedClass[] unlockedOnOreUnlock;
        public LocalString valueName;

        public void ChangeValue(long val)
        {
            // The float Random.Range returns a value from 0 to 1 inclusive, and only a roll below
            // oreCritChance is a crit, so a chance of 0 never crits.
            var critRoll = UnityEngine.Random.Range(0f, 1f);
            var crit = false;
            var multiplier = prestigeOreBonus;

            // A zero prestige bonus counts as 1 so it does not cancel the gain.
            if (prestigeOreBonus == 0)
            {
                multiplier = 1;
            }

            if (critRoll < oreCritChance)
            {
                crit = true;
            }

            if (crit == true)
            {
                // A crit multiplies by this holder's oreCritMultiplier and the asset's
                // oreCritMultiplier in place of oreDrop; the uncast Mathf.Pow makes the product a
                // float.
                oreChange += val * oreCritMultiplier * world.ReturnWorld().oreMultiplier * multipliers.oreCritMultiplier * ReturnWorldMultiplier() * Mathf.Pow(3, world.ReturnWorld().currentPrestige) * multiplier;
                amountToCreate += val * oreCritMultiplier * world.ReturnWorld().oreMultiplier * multipliers.oreCritMultiplier * ReturnWorldMultiplier() * Mathf.Pow(3, world.ReturnWorld().currentPrestige) * multiplier;
                oreGainEvent.Value?.Invoke(this, crit);
                return;
            }

            // Normal gain: val 2, world multiplier 1, oreDrop 1, ore multiple 2, prestige 2 and no
            // bonus gives 2*1*1*2*9*1 = 36, in long arithmetic because the power is cast to int.
            oreChange += val * world.ReturnWorld().oreMultiplier * multipliers.oreDrop * ReturnWorldMultiplier() * (int)Mathf.Pow(3, world.ReturnWorld().currentPrestige) * multiplier;
            amountToCreate += val * world.ReturnWorld().oreMultiplier * multipliers.oreDrop * ReturnWorldMultiplier() * (int)Mathf.Pow(3, world.ReturnWorld().currentPrestige) * multiplier;
            oreGainEvent.Value?.Invoke(this, crit);
        }

        public void ValueChanged(double val)
        {
            Value += val;
            // When the holder's id is 8 and Value reaches one trillion, the named achievement is
            // unlocked, and the call is skipped if it is already unlocked.
            if(id == 8 && Value >= 1000000000000){
                if(!AchievementsScript.IsThisAchievementUnlocked("Become A Trillionare")){
                    AchievementsScript.UnlockAchievement("Become A Trillionare");
                }
            }
            ValueChange?.Invoke();
        }

        public void AmountToCreateChanged(double val)
        {
            amountToCreate += val;
            OnAmountToCreateChanged?.Invoke();
        }

        private int ReturnWorldMultiplier()
        {
            // Returns the multiplier of the first entry whose ore has this id, or 1 when none
            // matches.
            foreach (var single in world.ReturnWorld().oreMultiples)
            {
                if (single.ore.id == id)
                {
                    return single.multiplier;
                }
            }

            return 1;
        }

        public void UnlockUnlockables()
        {
            if (unlockedOnOreUnlock.Length == 0)
            {
                return;
            }

            foreach (var unlockable in unlockedOnOreUnlock)
            {
                unlockable.UnlockItem();
            }
        }
    }
}
