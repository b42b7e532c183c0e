/*
 * Flat bomb whose spread walks the damage tables in fixed chunks of explodeChunk indices per step.
 * It stops at a random length picked on impact.
 */
using UnityEngine;

public class GambleBomb : FlatBombScript
{
    [SerializeField] private int explodeChunk;
    private int gambleLength;

    protected override void DealDamage()
    {
        base.DealDamage();
        // Random.Range with ints excludes the upper bound, so gambleLength is 0 to
        // explodeRadius-1.
        gambleLength = Random.Range(0, weaponPrefData.explodeRadius);
    }

    protected override void CarryOutExplosion()
    {
        // Step n covers indices from (n-1)*explodeChunk up to n*explodeChunk. With a chunk of 4,
        // step 1 is 0..3 and step 2 is 4..7.
        int minRad = ((currentSpread - 1) * explodeChunk);
        int currentRad = currentSpread * (explodeChunk);

        if (currentSpread == 0)
        {
            DamagePoint(initialScript.perfectPos, true);
            timer = delayTime;
            currentSpread++;
            return;
        }
        for (int i = minRad; i < currentRad; i++)
        {
            // The strict comparison lets index StartDamagePoints.Length+gambleLength itself be
            // damaged before the next index ends the spread.
            if (i > weaponPrefData.StartDamagePoints.Length + gambleLength)
            {
                exploded = false;
                currentSpread = 0;
                Destroy(gameObject);
                return;
            }
            if (i < weaponPrefData.StartDamagePoints.Length)
            {
                Vector3Int realPos = initialScript.perfectPos + weaponPrefData.StartDamagePoints[i];
                DamagePoint(realPos, false);
            }

            if (i >= weaponPrefData.StartDamagePoints.Length)
            {
                Vector3Int realPos = initialScript.perfectPos + weaponPrefData.FullDamagePoints[i-weaponPrefData.StartDamagePoints.Length];
                DamagePoint(realPos, false);
            }


        }

        timer = delayTime;

        currentSpread++;
    }
}
