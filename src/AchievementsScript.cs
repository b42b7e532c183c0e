using UnityEngine;
using Steamworks.Data;
using Steamworks;
public static class AchievementsScript
{
    public static bool IsThisAchievementUnlocked(string id)
    {
        Achievement TestAchievement = new(id);
        return TestAchievement.State;
    }
    public static void UnlockAchievement(string id)
    {
        Achievement TestAchievement = new(id);
        if (!TestAchievement.State)
        {
            TestAchievement.Trigger(true);
            Debug.Log(TestAchievement.Name + " has been unlocked!");
        }
        else
        {
            Debug.Log(TestAchievement.Name + " is already unlocked.");
        }

    }
}
