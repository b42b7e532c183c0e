/*
 * Fires numbered tip events from game progress. On Start it checks dirt world size, first mine,
 * coal and first prestige once each, and for its whole life it listens to the gunpowder unlock.
 * Each check sends a fixed id through its own UnityEvent, and the BoolHolder flags suppress a tip
 * once their value is true.
 */
using UnityEngine;
using UnityEngine.Events;
public class IDTipUnlocks : MonoBehaviour
{
    [SerializeField] NewWorld dirtWorld;
    [SerializeField] UnlockedClass gunpowder;
    [SerializeField] UnlockedClass coal;
    [SerializeField] UnityEvent<int> gunpowderEvent;
    [SerializeField] UnityEvent<int> dirtWorldEvent;
    [SerializeField] UnityEvent<int> coalEvent;
    [SerializeField] UnityEvent<int> toolTip;
    [SerializeField] UnityEvent<int> firstPrestigeEvent;
    [SerializeField] BoolHolder firstMine;
    [SerializeField] BoolHolder coalBool;
    [SerializeField] BoolHolder firstPrestige;

    void Start()
    {
        UnlockPrestige();
        // Gunpowder is not checked at Start; its tip fires only when unlockEvent is raised later,
        // and OnDestroy removes this handler.
        gunpowder.unlockEvent += UnlockGunPowder;
        UnlockToolTip();
        UnlockedCoal();
        UnlockedPrestige();
    }

    void UnlockGunPowder()
    {
        gunpowderEvent.Invoke(3);
    }

    private void UnlockedCoal()
    {
        if (!coal.unlocked)
        {
            return;
        }
        if (coalBool.Value)
        {
            return;
        }
        coalEvent.Invoke(1);
    }
    private void UnlockPrestige()
    {
        // A world size of 15 or more fires id 4 with no flag guarding it, so once reached it fires
        // on every Start.
        if(dirtWorld.size < 15)
        {
            return;
        }
        dirtWorldEvent.Invoke(4);
    }
    private void UnlockedPrestige()
    {
        if(dirtWorld.maxPrestige < 1)
        {
            return;
        }
        if (firstPrestige.Value)
        {
            return;
        }
        firstPrestigeEvent.Invoke(5);
    }

    void UnlockToolTip()
    {
        if (firstMine.Value)
        {
            return;
        }
        toolTip.Invoke(0);
    }
    void OnDestroy()
    {
        gunpowder.unlockEvent -= UnlockGunPowder;
    }
}
