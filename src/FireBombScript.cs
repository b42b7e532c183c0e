/*
 * Flat bomb variant that spreads in cubic rings and sets fire wherever it reaches the
 * FullDamagePoints table.
 */
using System.Xml.Serialization;
using UnityEngine;

/// <summary>A continuition of a flatbomb script, with fire spreading</summary>
public class FireBombScript : FlatBombScript
{
    /// <summary>Scriptable object for fire</summary>
    [SerializeField] private FireData fireType;

    protected override void CarryOutExplosion()
    {
        if (currentSpread == 0)
        {
            // The centre gets DamagePoint with true, unlike every ring cell.
            DamagePoint(initialScript.perfectPos, true);
            timer = delayTime;
            currentSpread++;
            return;
        }

        int currentRad = currentSpread * 2 + 1;
        int damageCount = currentRad * currentRad * currentRad - 1;
        // This equals (2n-1)^3-1, the previous cube's count. For ring 2, currentRad is 5, so
        // indices run from 26 to 123.
        int pastRad = (currentRad - 2) * (currentRad - 2) * (currentRad - 2) - 1;

        for (int i = pastRad; i < damageCount; i++)
        {
            if (i >= weaponPrefData.StartDamagePoints.Length + weaponPrefData.explodeRadius)
            {
                Destroy(gameObject);
                return;
            }

            if (i < weaponPrefData.StartDamagePoints.Length)
            {
                DamagePoint(weaponPrefData.StartDamagePoints[i] + initialScript.perfectPos, false);
            }

            // Only the outer table entries use DamageFirePoint with fireType; StartDamagePoints
            // cells get plain damage without fire.
            if (i >= weaponPrefData.StartDamagePoints.Length)
            {
                DamageFirePoint(weaponPrefData.FullDamagePoints[i - weaponPrefData.StartDamagePoints.Length] + initialScript.perfectPos, false, fireType);
            }


        }

        currentSpread++;
        timer = delayTime;
    }
}
