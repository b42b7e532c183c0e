/*
 * Decides by a random roll whether a weapon gets one unit back.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "RefundChance", menuName = "Scriptable Objects/RefundChance")]
public class RefundChance : ScriptableObject
{
    public float refundChance;
    public bool CanRefund(NewWeapon weapon)
    {
        if (!weapon.canRefund)
        {
            return false;
        }
        // Range includes both ends: with refundChance 0.25, a roll of 0.6 fails and bullets also
        // lose one actualNumber, while 0.2 refunds.
        if (Random.Range(0f, 1f) > refundChance)
        {
            if (weapon.isBullet)
            {
                weapon.actualNumber--;
            }
            return false;
        }
        weapon.currentNumber++;
        return true;
    }
}
