/*
 * Unity component that adds Inspector context-menu actions to unlock, query and clear the Steam
 * achievement named by id, plus a method that clears every achievement the Steam user stats expose
 * and then stores stats. Each action builds a fresh Steamworks achievement handle from id, and
 * Awake keeps the object alive across scene loads.
 */
using UnityEngine;
using Steamworks;
public class AchievementDebugger : MonoBehaviour
{
    [SerializeField] public string id;
    
    private void Awake() 
    {
        DontDestroyOnLoad(gameObject);
    }
    [ContextMenu("Unlock Achievement")]
    public void UnlockAchievement()
    {
        Steamworks.Data.Achievement TestAchievement = new(id);
        TestAchievement.Trigger(true);
        Debug.Log("Achievement: " + id + " unlocked");
    }
   
    [ContextMenu("Is It Unlocked")]
    public void IsThisAchievementUnlocked()
    {
        Steamworks.Data.Achievement TestAchievement = new(id);
        Debug.Log(string.Format("Achievement: {0}  status: + {1}",id,TestAchievement.State));
    }

    [ContextMenu("Clear Achievement")]
    public void ClearAchievement()
    {
        Steamworks.Data.Achievement TestAchievement = new(id);
        TestAchievement.Clear();
        Debug.Log("Achievement: " + id + " cleared");
    }
    public void ClearAllAchievements()
    {
        foreach(Steamworks.Data.Achievement achievement in SteamUserStats.Achievements)
        {
            achievement.Clear();
        }

        SteamUserStats.StoreStats();
        Debug.Log("Achievement: " + id + " cleared");
    }
}
