/*
 * Variant of the flat bomb whose rings grow as cubes instead of squares. It uses the same delay
 * and tables and destroys itself at the end.
 */
using UnityEngine;

public class CubeBombScript : FlatBombScript
{
    protected override void CarryOutExplosion()
    {

        if (currentSpread == 0)
        {
            DamagePoint(initialScript.perfectPos, true);
            timer = delayTime;
            currentSpread++;
            return;
        }

        int currentRad = currentSpread * 2 + 1;
        int pastRad = (currentSpread - 1) * 2 + 1;

        // Ring n spans (2n-1)^3-1 to (2n+1)^3-1. Ring 1 is indices 0..25, the 26 cells of a 3x3x3
        // cube around the centre, and ring 2 is 26..123.
        int damageCount = currentRad * currentRad * currentRad - 1;
        for (int i = pastRad * pastRad * pastRad - 1; i < damageCount; i++)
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

            if (i >= weaponPrefData.StartDamagePoints.Length)
            {
                DamagePoint(weaponPrefData.FullDamagePoints[i - weaponPrefData.StartDamagePoints.Length] + initialScript.perfectPos, false);
            }


        }

        currentSpread++;
        timer = delayTime;
    }
}
