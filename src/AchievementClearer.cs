/*
 * Gives UI events a method that asks the shared SaveManager to clear achievements.
 */
using UnityEngine;
public class AchievementClearer : MonoBehaviour
{

    public void ClearAchievements()
    {
        SaveManager.instance.ClearAchievements();
    }
}
