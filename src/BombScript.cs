/*
 * Bomb damage with a fixed pattern. On hit it damages the struck block with the main effect,
 * shakes the camera and plays the bomb sound. It then hits the block at each damagePoints offset
 * with the side effect, and each of those may start a support effect. Finally it destroys itself.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class BombScript : BulletMove
{
    [SerializeField]
    PosToBlock posToblock;

    [SerializeField]
    HashIntVector3D blockPositions;

    [SerializeField]
    private AudioClip bombSound;

    protected override void DealDamage()
    {
        if(objToDamage == null)
        {
            return;
        }
        BlockHealth health = objToDamage.GetComponentInChildren<BlockHealth>();

        if (health.destroyed)
        {
            return;
        }
        // perfectPos is the block's grid key into both blockPositions and posToblock; the offsets
        // below are added to it.
        Vector3Int perfectPos = health.perfectPos;
        if (blockPositions.Value.Contains(perfectPos))
        {
            posToblock.Value[perfectPos].GetComponent<BlockEffect>().BombEffect(weaponPrefData.mainAnim, weaponPrefData.mainTexture, weaponPrefData.blockAnim, weaponPrefData.blockEffect);
            health.TakeDamage(weaponPrefData.damage);
        }
        

        CameraShake.instance.Shake(weaponPrefData.shakeDuration, weaponPrefData.shakeMagnitude);
        SoundManager.instance.PlaySound(bombSound);

        if(weaponPrefData.damagePoints.Count > 0)
        {
            foreach (Vector3Int point in weaponPrefData.damagePoints)
            {
                // For example, perfectPos (2,3,1) plus point (1,0,0) targets (3,3,1); cells with
                // no block are skipped.
                Vector3Int pos = perfectPos + point;
                if (blockPositions.Value.Contains(pos))
                {
                    posToblock.Value[pos].GetComponent<BlockEffect>().BombEffect(weaponPrefData.sideAnim, weaponPrefData.sideTexture, weaponPrefData.blockAnim, weaponPrefData.blockEffect);
                    posToblock.Value[pos].GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage);
                    SupportPosition(pos);
                }
            }
        }
        Destroy(gameObject);
    }

    private void SupportPosition(Vector3Int position)
    {
        // The float overload of Random.Range includes both ends. A supportChance of 0.25 passes
        // about one roll in four, and 1 lets every roll through.
        if(Random.Range(0f, 1f) > weaponPrefData.supportChance)
        {
            return;
        }

        // Only a block with an empty cell directly above it can receive the support effect.
        if(blockPositions.Value.Contains(new Vector3Int(position.x, position.y + 1, position.z)))
        {
            return;
        }
        if (weaponPrefData.supportData == null)
        {
            return;
        }
        posToblock.Value[position].GetComponent<SupportBlockScript>().StartEffect(weaponPrefData.supportData);
    }
}
