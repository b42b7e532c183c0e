/*
 * Miner settings driven by cubes moved between a shared cube holder and this miner; each change
 * recomputes batchNumber, processSpeed and the created substance's ore bonus from cubesAssigned.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "MinerData", menuName = "Scriptable Objects/MinerData")]

public class MinerData : FactoryData
{
    public int cubesAssigned = 0;

    public int maxCubes;
    public int cubeStartBatch;
    public int cubeStartMultiplier;
    public float cubeStartSpeed;
    
    public FloatHolder cubes;
    public IntHolder cubesMultiplier;

    public int cubeMultiple;

    /// <summary>
    /// Needs at least one cube in the holder; DecreaseCube needs one assigned. Both return false
    /// and change nothing otherwise.
    /// </summary>
    public bool IncreaseCube()
    {
        if(cubes.Value <= 0)
        {
            return false;
        }
        cubes.ValueChanged(-1);
        cubesAssigned++;
        // Example: start batch 2, three cubes and an IntPow result of 4 give batchNumber 24; speed
        // grows linearly with cubes, and the bonus is cubes + 1, so zero cubes give batch 0 and
        // bonus 1.
        batchNumber = cubeStartBatch * cubesAssigned * MathUtils.IntPow(cubeMultiple, cubesMultiplier.Value);
        substanceCreated.prestigeOreBonus = cubesAssigned + 1;
        processSpeed = cubeStartSpeed * cubesAssigned;
        return true;
    }
    public bool DecreaseCube()
    {
        if(cubesAssigned <= 0)
        {
            return false;
        }
        cubes.ValueChanged(1);
        cubesAssigned--;
        batchNumber = cubeStartBatch * cubesAssigned * MathUtils.IntPow(cubeMultiple, cubesMultiplier.Value);
        processSpeed = cubeStartSpeed * cubesAssigned;
        substanceCreated.prestigeOreBonus = cubesAssigned + 1;
        return true;
    }

    /// <summary>
    /// Recomputes the same three values without moving any cubes, for when cubesAssigned or
    /// cubesMultiplier was set elsewhere.
    /// </summary>
    public void SetCollector()
    {
        batchNumber = cubeStartBatch * cubesAssigned * MathUtils.IntPow(cubeMultiple, cubesMultiplier.Value);
        processSpeed = cubeStartSpeed * cubesAssigned;
        substanceCreated.prestigeOreBonus = cubesAssigned + 1;
    }

}
