/*
 * Static helpers that read and unlock Steam achievements by id; UnlockAchievement checks State
 * first, so an achievement that is already earned is only logged and not triggered again.
 */
using UnityEngine;
using Steamworks.Data;
using Steamworks;
public static class AchievementsScript
{
    public static bool IsThisAchievementUnlocked(string id)
    {
        Achievement achievement = new(id);
        return achievement.State;
    }
    public static void UnlockAchievement(string id)
    {
        Achievement achievement = new(id);
        if (!achievement.State)
        {
            achievement.Trigger(true);
            Debug.Log(achievement.Name + " has been unlocked!");
        }
        else
        {
            Debug.Log(achievement.Name + " is already unlocked.");
        }

    }
}
