/*
 * A bomb that explodes one spread point per wave and drills down sinkDepth blocks at each point.
 * Only the top block of the first wave counts as the main hit.
 */
using UnityEngine;
public class SpiralBombScript : FlatBombScript {
    protected override void CarryOutExplosion()
    {

        bool mainPoint = currentSpread == 0;
        // The blast ends after as many waves as there are start points plus explodeRadius.
        if(currentSpread >= weaponPrefData.StartDamagePoints.Length + weaponPrefData.explodeRadius)
        {
            Destroy(gameObject);
            return;
        }
        Vector2Int spreadPoint = Vector2Int.zero;
        if(currentSpread < weaponPrefData.StartDamagePoints.Length)
        {
             // Only x and z of each damage point are used; depth comes from the drilling loop.
             spreadPoint = new Vector2Int(weaponPrefData.StartDamagePoints[currentSpread].x , weaponPrefData.StartDamagePoints[currentSpread].z);  
        }
        if(currentSpread >= weaponPrefData.StartDamagePoints.Length)
        {
             spreadPoint = new Vector2Int(weaponPrefData.FullDamagePoints[currentSpread- weaponPrefData.StartDamagePoints.Length].x , weaponPrefData.FullDamagePoints[currentSpread- weaponPrefData.StartDamagePoints.Length].z);  
        }

        for(int i = 0 ; i < weaponPrefData.sinkDepth ; i ++)
        {

            if( i !=0)
            mainPoint = false;
            // Example: from landing block (5,10,5) with spread point x 1, z 2 and sinkDepth 3, the
            // blocks hit are (6,10,7), (6,9,7) and (6,8,7).
            DamagePoint(new Vector3Int(initialScript.perfectPos.x + spreadPoint.x , initialScript.perfectPos.y - i ,
                         initialScript.perfectPos.z + spreadPoint.y) , mainPoint);
        }



        currentSpread ++;
        timer = delayTime;
    }

}
