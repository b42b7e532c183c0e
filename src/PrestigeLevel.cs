/*
 * Tracks the current and highest prestige levels; only changes to the current level notify
 * levelChanged listeners.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "PrestigeLevel", menuName = "Scriptable Objects/PrestigeLevel")]
public class PrestigeLevel : ScriptableObject
{
    public int maxLevel;
    public int currentLevel;
    public Action<int> levelChanged;
    public float prestigeMultiplier;

    public void PrestigeChange(int val)
    {
        currentLevel = val;
        levelChanged?.Invoke(currentLevel);
    }

    public void IncreasePrestige()
    {
        maxLevel++;
    }
}
