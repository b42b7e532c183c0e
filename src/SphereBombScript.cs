/*
 * A bomb whose explosion spreads outward in timed waves of explodeChunk points around its landing
 * block. The first wave hits only the centre; the waves then move through StartDamagePoints and
 * then FullDamagePoints until a limit set by explodeRadius.
 */
using UnityEngine;
public class SphereBombScript : FlatBombScript {
    [SerializeField] private int explodeChunk;


    protected override void CarryOutExplosion()
    {
        if(currentSpread == 0)
        {
            DamagePoint(initialScript.perfectPos , true);
            currentSpread++;
            timer = delayTime;
            return;
        }

        // Example: with chunk 8, 8 start points and explodeRadius 4, wave 1 hits start points 0 to
        // 7, wave 2 hits full points 0 to 3, and index 12 ends the blast.
        for(int i = explodeChunk * (currentSpread - 1) , endPos = explodeChunk * currentSpread; i < endPos ; i++)
        {   
            // The limit counts explodeRadius entries past the start list, and the bomb is
            // destroyed as soon as an index reaches it.
            if(i >= weaponPrefData.StartDamagePoints.Length + weaponPrefData.explodeRadius)
            {
                Destroy(gameObject);
                return;
            }
            if( i < weaponPrefData.StartDamagePoints.Length)
            {
                DamagePoint(weaponPrefData.StartDamagePoints[i] + initialScript.perfectPos , false);
                
            }
            if(i >= weaponPrefData.StartDamagePoints.Length)
            {
                DamagePoint(weaponPrefData.FullDamagePoints[i- weaponPrefData.StartDamagePoints.Length] + initialScript.perfectPos , false);
                
            }
        }
        currentSpread++;
        timer = delayTime;

        
    }

}
