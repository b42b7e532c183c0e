/*
 * A one-shot drone laser that fires on enable. It raycasts straight down up to 200 units onto the
 * block layer and plays a fire effect on the block it hits. It spawns pooled lightning effects
 * from the drone's height down to that block, then in the empty cells below the block down to
 * -cubeLength. Next it damages up to lazerPenetration blocks deep in each of the first
 * explodeRadius columns of positionsArray, then destroys itself. If the ray hits nothing, the
 * object stays.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class DroneLazerWeapon : MonoBehaviour
{
    [SerializeField]
    private LayerMask blockLayer;

    [SerializeField]
    private WeaponPrefData weaponPrefData;

    [SerializeField]
    private GameObjectPool lightningPool;

    [SerializeField]
    private AnimationClip lazerAnim;

    [SerializeField]
    private Texture lazerTex;

    [SerializeField]
    private Vector3Int[] positionsArray;

    [SerializeField]
    private IntHolder cubeLength;

    [SerializeField]
    private HashIntVector3D blockPositions;
    private void OnEnable()
    {
        ShootLazer();
    }

    public void ShootLazer()
    {
        if(!Physics.Raycast(transform.position, Vector3.down, out RaycastHit hit, 200f,blockLayer))
        {
            return;
        }

        Vector3Int pos = hit.collider.GetComponentInChildren<BlockHealth>().perfectPos;

        // The drone's height is cut to a whole number and paired with the hit block's x and z,
        // which places the beam top directly over the block.
        Vector3Int aboveBlockPos = new Vector3Int(pos.x, (int)transform.position.y, pos.z);

        BlockManager.Instance.GetBlock(pos).GetComponentInChildren<BlockEffect>().FireEffect(weaponPrefData.mainAnim, weaponPrefData.mainTexture);
        Vector3 tempPos = aboveBlockPos;
        // Example: with the drone at y 10.7 and the block at y 3, effects spawn at y 10 down to 4,
        // seven cells in all.
        for (int i = aboveBlockPos.y; i > pos.y; i--)
        {
            lightningPool.CreateObj(tempPos).GetComponent<LightningEffectScript>().PLayLightningEffect(lazerTex, lazerAnim);

            tempPos += Vector3.down;
        }

        // Lightning fills only the empty cells from the block's level down to -cubeLength + 1. For
        // example, with a cubeLength of 5 it goes down to y -4.
        for (int i = pos.y; i > - cubeLength.Value; i--)
        {
            Vector3Int finalPosition = new Vector3Int(pos.x, i, pos.z);
            if(blockPositions.Value.Contains(finalPosition))
            {
                continue;
            }
            lightningPool.CreateObj(new Vector3(finalPosition.x, finalPosition.y, finalPosition.z)).GetComponent<LightningEffectScript>().PLayLightningEffect(lazerTex, lazerAnim);
        }


        // positionsArray must have at least explodeRadius entries. Entry 0 is treated as the
        // centre column and gets the hit effect; the other columns get the side bomb effect.
        for (int i = 0; i < weaponPrefData.explodeRadius; i++)
        {
            Vector3Int columnPos = pos + positionsArray[i];

            // Example: with lazerPenetration 3 and the block at y 3, the loop checks y 3, 2 and 1.
            for (int y = pos.y; y > pos.y - weaponPrefData.lazerPenetration; y--)
            {
                Vector3Int finalPosition = new Vector3Int(columnPos.x, y, columnPos.z);

                if (blockPositions.Value.Contains(finalPosition))
                {

                    if (i == 0)
                    {
                        GameObject block = BlockManager.Instance.GetBlock(finalPosition);
                        block.GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage);
                        block.GetComponentInChildren<BlockEffect>().BlockHit(weaponPrefData.blockAnim, weaponPrefData.blockEffect);
                    }
                    else
                    {
                        GameObject block = BlockManager.Instance.GetBlock(finalPosition);
                        block.GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage);
                        block.GetComponentInChildren<BlockEffect>().BombEffect(weaponPrefData.sideAnim, weaponPrefData.sideTexture, weaponPrefData.blockAnim, weaponPrefData.blockEffect);
                    }
                }
            }
        }
        Destroy(gameObject);


    
    }
    
    
}
