/*
 * Explodes into fire on impact. It collects the damageLayer colliders within fireRadius and
 * ignites the struck block through its FireScript. Every other collider gets a fireChance roll and
 * is lit only if no block sits directly above it and it has a FireScript. The projectile then
 * shakes the camera, plays the sound and destroys itself. It destroys itself at once when nothing
 * is in range or there is no target. When the target's BlockHealth is already destroyed, it
 * returns without destroying itself.
 */
using UnityEngine;

/// <summary>
/// FireWeapon extends BulletMove. On collision it sets the struck block on fire,
/// then with fireChance sets fire to each uncovered block within fireRadius.
/// FireScript components on the affected blocks handle the actual fire ticks.
/// </summary>
public class FireWeapon : BulletMove
{
    [SerializeField] private FireData fireData;
    [SerializeField] private HashIntVector3D blockPositions;
    [SerializeField] private PosToBlock posToBlock;
    [SerializeField] private AudioClip fireExplosion;

    protected override void DealDamage()
    {
        Collider[] blocks = Physics.OverlapSphere(transform.position, weaponPrefData.fireRadius, damageLayer.value);



        if(blocks.Length == 0 || objToDamage == null)
        {
            Destroy(gameObject);
            return;
        }

            BlockHealth blockHealth = objToDamage.GetComponentInChildren<BlockHealth>();

        // This early return leaves the projectile alive.
        if (blockHealth.destroyed)
        {
            return;
        }
        Vector3Int centerPos = blockHealth.perfectPos;

        Debug.Log(centerPos);

        if(weaponPrefData.mainAnim != null)
        {
            posToBlock.Value[centerPos].GetComponent<BlockEffect>().FireEffect(
                weaponPrefData.mainAnim, weaponPrefData.mainTexture);
        }

        posToBlock.Value[centerPos].GetComponentInChildren<FireScript>().InvokeFire(fireData);


        foreach (Collider blockCol in blocks)
        {
            // The struck block was already lit above, so it is skipped.
            bool isObjToDamage = blockCol.gameObject == objToDamage;

            if (isObjToDamage)
            {
                continue;
            }

            FireScript fireScript = blockCol.GetComponent<FireScript>();
            Vector3Int posToCheck = blockCol.GetComponent<BlockHealth>().perfectPos;

            float fireRandomValue = UnityEngine.Random.Range(0f, 1f);
            // A fireChance of 0.3 lights about 30% of the blocks that pass the other checks.
            bool checkValue = fireRandomValue <= weaponPrefData.fireChance;
            // True when a block sits at y+1; covered blocks do not catch fire.
            bool checkPos = blockPositions.Value.Contains(new Vector3Int(posToCheck.x,
                posToCheck.y + 1, posToCheck.z));


            if (!checkValue)
            {
                continue;
            }

            if (checkPos)
            {
                continue;
            }

            if (fireScript == null)
            {
                continue;
            }

                fireScript.InvokeFire(fireData);


        }

            CameraShake.instance.Shake(weaponPrefData.shakeDuration, weaponPrefData.shakeMagnitude);

            // Visual & Audio
            // (Fire animation/effects will be handled by FireScript’s InvokeFire)

            SoundManager.instance.PlaySound(fireExplosion);

            Destroy(gameObject);
    }


    /// <summary>
    /// Starts the support effect on a block when a supportChance roll passes, the block has nothing
    /// above it and supportData is set.
    /// </summary>
    void SupportPosition(Vector3Int position)
    {
        bool checkValue = Random.Range(0f, 1f) <= weaponPrefData.supportChance;
        bool checkPos = blockPositions.Value.Contains(new Vector3Int(position.x,
            position.y + 1, position.z));

        if (!checkValue)
            return;
        if (checkPos)
            return;
        if (weaponPrefData.supportData == null)
            return;

        posToBlock.Value[position].GetComponent<SupportBlockScript>().StartEffect(weaponPrefData.supportData);
    }
}
