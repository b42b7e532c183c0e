/*
 * Returns x = floor(incrementTime / minTime) + 1 steps and y = number / x + 1 per step in integer
 * division; 100, 2, 0.5 gives (5, 21).
 */
using UnityEngine;

public static class IncrementString
{
    public static Vector2Int IncrementValue(int number, float incrementTime, float minTime)
    {
        int incrementAmount = Mathf.FloorToInt(incrementTime / minTime) + 1;
        int incrementValue =  Mathf.FloorToInt(number/incrementAmount) + 1;
        return new Vector2Int(incrementAmount, incrementValue);
    }
}
