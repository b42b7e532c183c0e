/*
 * A bomb that behaves like its FlatBombScript base until it explodes. It then damages its grid in
 * timed waves. Each explosion rolls a random extra reach, so the blast ends at an unpredictable
 * point in its damage-point lists.
 */
using UnityEngine;

public class GambleSpikeSuicide : FlatBombScript
{
    [SerializeField] private int explodeChunk;
    private int gambleLength;

    protected override void DealDamage()
    {
        base.DealDamage();
        // The integer Random.Range excludes its upper bound, so the extra reach is from 0 to
        // explodeRadius - 1.
        gambleLength = Random.Range(0, weaponPrefData.explodeRadius);
        SoundManager.instance.PlaySound(bombSound);
    }
    protected override void Continuos()
    {
        // Before exploding, the base logic drives the bomb; afterwards only the wave timer runs
        // here.
        if(exploded == false)
        {
            base.Continuos();
            return;
        }
        timer-= Time.deltaTime;
        if(timer > 0)
            return;
        
        CarryOutExplosion();
    }
    protected override void ExplodeMove()
    {
        Debug.Log("called");
    }
    protected override void CarryOutExplosion()
    {
        // Wave n covers indices (n-1)*explodeChunk up to n*explodeChunk - 1, read from
        // StartDamagePoints first and then FullDamagePoints.
        int start = (currentSpread -1) * explodeChunk;
        int end = currentSpread * explodeChunk;
        // The first wave hits only the centre block, as the main point.
        if(currentSpread == 0)
        {
            DamagePoint(initialScript.perfectPos, true);
            timer = delayTime;
            currentSpread++;
            return;
        }

        for(int i = start; i < end ; i++)
        {
            // Example: with 6 start points and a roll of 3, index 9 is still processed and index
            // 10 ends the blast, resetting state and destroying the bomb.
            if(i > weaponPrefData.StartDamagePoints.Length + gambleLength)
            {
                exploded = false;
                currentSpread = 0;
                Destroy(gameObject);
                return;
            }

            if(i < weaponPrefData.StartDamagePoints.Length)
            {
                Vector3Int pos = initialScript.perfectPos + weaponPrefData.StartDamagePoints[i];
                DamagePoint(pos, false);
            }
            if(i >= weaponPrefData.StartDamagePoints.Length)
            {
                Vector3Int pos = initialScript.perfectPos + weaponPrefData.FullDamagePoints[i- weaponPrefData.StartDamagePoints.Length];
                DamagePoint(pos, false);
            }

            
        }

        // Each completed wave restarts the delay before the next one.
        timer = delayTime;
        currentSpread++;

    }

}
