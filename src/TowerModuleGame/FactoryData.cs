/*
 * Factory state in which a queue, the amountToCreate on substanceCreated, feeds that holder's
 * Value. MineOre adds batchNumber to the queue, CraftItem puts a batch straight into Value, and
 * FurnaceCraft turns whole queued units into bars. All three raise OnCraft and reset the fill
 * values to a random 91 to 100.
 */
using UnityEngine;
namespace TowerModuleGame
{
    [CreateAssetMenu(fileName = "FactoryData", menuName = "Scriptable Objects/FactoryData")]
    public class FactoryData : UnlockedClass
    {
        public Price batchPrice;
        public Price SpeedPrice;
        public int speedBought;
        public int batchBought;
        public int maxSpeed;
        public int maxBatch;
        public float startProcessSpeed;
        public float processSpeed;
        public float fullAmount;
        public float currentFill;
        public long startBatchNumber;
        public long batchNumber;
        public bool auto;
        public long batchIncrease;
        public float speedIncrease;
        public FloatHolder substanceCreated;
        public System.Action OnCraft;
        public bool paused;

        public void FurnaceCraft()
        {
            if (substanceCreated.amountToCreate <= 0)
            {
                return;
            }

            var wholeAmount = System.Math.Floor(substanceCreated.amountToCreate);

            // Takes at most one batch, or the whole queue in auto mode: a queue of 7.6 with batch
            // 5 processes 5 and leaves 2.6, or processes 7 in auto mode; the fraction always stays
            // queued.
            var amount = wholeAmount < batchNumber ? wholeAmount : batchNumber;

            if (auto)
            {
                amount = wholeAmount;
            }

            substanceCreated.AmountToCreateChanged(-amount);
            // Each unit yields barConversion times the multiplier asset's barConversion, so 5
            // units at 2 and 3 add 30.
            substanceCreated.ValueChanged(amount * substanceCreated.barConversion * substanceCreated.multipliers.barConversion);
            OnCraft?.Invoke();
            // Integer Random.Range excludes its upper bound, so fullAmount lands between 91 and
            // 100.
            fullAmount = 100 - Random.Range(0, 10);
            currentFill = fullAmount;
        }

        public bool CanCraft()
        {
            if (substanceCreated.amountToCreate < batchNumber)
            {
                return false;
            }

            return true;
        }

        public void CraftItem()
        {
            var amount = batchNumber;
            substanceCreated.ValueChanged(amount);

            // In auto mode the queue is not reduced.
            if (!auto)
            {
                substanceCreated.AmountToCreateChanged(-amount);
            }

            OnCraft?.Invoke();
            fullAmount = 100 - Random.Range(0, 10);
            currentFill = fullAmount;
        }

        public void MineOre()
        {
            OnCraft?.Invoke();
            substanceCreated.AmountToCreateChanged(batchNumber);
            fullAmount = 100 - Random.Range(0, 10);
            currentFill = fullAmount;
        }

        public void IncreaseCreateAmount(long value)
        {
            // Unlike AmountToCreateChanged, this does not raise OnAmountToCreateChanged.
            substanceCreated.amountToCreate += value;
        }
    }
}
