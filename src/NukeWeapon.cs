/*
 * The first time a nuke weapon spawns, it unlocks the "War Criminal" achievement; the check skips
 * unlocking it again.
 */
using UnityEngine;




public class NukeWeapon : MonoBehaviour
{   

    private void Awake() {
        if(!AchievementsScript.IsThisAchievementUnlocked("War Criminal"))
        {
            AchievementsScript.UnlockAchievement("War Criminal");
        }
    }
}
