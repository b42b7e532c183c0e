using UnityEngine;
using UnityEngine.UIElements;

public class CylinderBombScript : BulletMove
{
    [SerializeField]
    PosToBlock posToblock;

    [SerializeField]
    HashIntVector3D blockPositions;

    [SerializeField]
    private AudioClip bombSound;
    protected override void DealDamage()
    {
        if (objToDamage == null)
        {
            return;
        }
        BlockHealth health = objToDamage.GetComponentInChildren<BlockHealth>();

        if (health.destroyed)
        {
            return;
        }

        Vector3Int perfectPos = health.perfectPos;
        health.TakeDamage(weaponPrefData.damage);
        // Columns reach cubeLength layers down from the hit block, at offsets 0 to −(cubeLength −
        // 1). Only horizontal distance counts, so every layer of a column takes the same damage.
        // Offset (0,0) damages the hit block again.
        for (int x = -weaponPrefData.explodeRadius; x < weaponPrefData.explodeRadius + 1; x++)
        {
            for (int y = 0; y > -cubeLength.Value; y--)
            {
                for (int z = -weaponPrefData.explodeRadius; z < weaponPrefData.explodeRadius + 1; z++)
                {
                    Vector3Int newPos = new Vector3Int(perfectPos.x + x, perfectPos.y + y, perfectPos.z + z);
                    Vector2Int xzOffset = new Vector2Int(x, z);
                    float sqrMagnitude = xzOffset.magnitude * xzOffset.magnitude;

                    if (sqrMagnitude >= weaponPrefData.explodeRadius * weaponPrefData.explosionRadius || !blockPositions.Value.Contains(newPos))
                    {
                        continue;
                    }

                    BlockManager.Instance.GetBlock(newPos).GetComponentInChildren<BlockEffect>().BombEffect(weaponPrefData.sideAnim, weaponPrefData.sideTexture, weaponPrefData.blockAnim, weaponPrefData.blockEffect);
                    // With both radii at 2, offset (1,0) gives 1 − 1/4 = 0.75 of the damage.
                    BlockManager.Instance.GetBlock(newPos).GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage * (1 - sqrMagnitude / (weaponPrefData.explodeRadius * weaponPrefData.explosionRadius)));
                }
            }
        }

        Destroy(gameObject);
    }
}
