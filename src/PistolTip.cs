/*
 * Raises its configured tip id through onBought when Bought is called.
 */
using UnityEngine;
using UnityEngine.Events;

public class PistolTip : MonoBehaviour
{
    [SerializeField] UnityEvent<int> onBought;
    [SerializeField] int tipID;
    public void Bought()
    {
        onBought.Invoke(tipID);
    }
}
