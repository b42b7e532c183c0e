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

        Vector3Int aboveBlockPos = new Vector3Int(pos.x, (int)transform.position.y, pos.z);

        BlockManager.Instance.GetBlock(pos).GetComponentInChildren<BlockEffect>().FireEffect(weaponPrefData.mainAnim, weaponPrefData.mainTexture);
        Vector3 tempPos = aboveBlockPos;
        for (int i = aboveBlockPos.y; i > pos.y; i--)
        {
            GameObject obj = lightningPool.CreateObj(new Vector3(tempPos.x, tempPos.y, tempPos.z));
            obj.GetComponent<LightningEffectScript>().PLayLightningEffect(lazerTex, lazerAnim);

            tempPos += Vector3.down;
        }

        for (int i = pos.y; i > - cubeLength.Value; i--)
        {
            Vector3Int finalPosition = new Vector3Int(pos.x, i, pos.z);
            if(blockPositions.Value.Contains(finalPosition))
            {
                continue;
            }
            GameObject obj = lightningPool.CreateObj(new Vector3(finalPosition.x, finalPosition.y, finalPosition.z));
            obj.GetComponent<LightningEffectScript>().PLayLightningEffect(lazerTex, lazerAnim);
        }


        for (int i = 0; i < weaponPrefData.explodeRadius; i++)
        {
            Vector3Int dir = pos + positionsArray[i];

            for (int q = pos.y; q > pos.y - weaponPrefData.lazerPenetration; q--)
            {
                Vector3Int finalPosition = new Vector3Int(dir.x, q, dir.z);

                if (blockPositions.Value.Contains(finalPosition))
                {

                    if (i == 0)
                    {
                        GameObject a = BlockManager.Instance.GetBlock(finalPosition);
                        a.GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage);
                        a.GetComponentInChildren<BlockEffect>().BlockHit(weaponPrefData.blockAnim, weaponPrefData.blockEffect);
                    }
                    else
                    {
                        GameObject a = BlockManager.Instance.GetBlock(finalPosition);
                        a.GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage);
                        a.GetComponentInChildren<BlockEffect>().BombEffect(weaponPrefData.sideAnim, weaponPrefData.sideTexture, weaponPrefData.blockAnim, weaponPrefData.blockEffect);
                    }
                }
            }
        }
        Destroy(gameObject);


    
    }
    
    
}
