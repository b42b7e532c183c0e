/*
 * Unlocks every entry in allThings in one call by calling UnlockItem on each in array order.
 */
using UnityEngine;

public class DebuggingUpgrades : MonoBehaviour
{
    [SerializeField] private UnlockedClass[] allThings;

    public void UnlockEverything()
    {
        foreach (UnlockedClass thing in allThings)
        {
            thing.UnlockItem();
        }
    }
}
