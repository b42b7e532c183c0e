/*
 * Asset holding an item's unlock flags and callbacks; UnlockItem sets unlocked, runs unlockEvent
 * then Notify and then raises unlockNotify, while SecondUnlock sets and announces the second
 * stage.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "UnlockedClass", menuName = "Scriptable Objects/UnlockedClass")]
public class UnlockedClass : ScriptableObject
{
    public bool unlocked;
    public Action unlockEvent;
    public bool secondUnlocked;

    public Action secondLockEvent;

    public Price unlockPrice;

    public Action Notify;
    public bool unlockNotify;

    public void UnlockItem()
    {
        unlocked = true;
        unlockEvent?.Invoke();
        Notify?.Invoke();
        unlockNotify = true;
    }

    public void SecondUnlock()
    {
        secondUnlocked = true;
        secondLockEvent?.Invoke();
    }
}
