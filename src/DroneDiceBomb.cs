/*
 * A bomb with a random spread. It damages the struck block with the main effect, shakes the camera
 * and plays its sound. It then sets off a random number of extra single blasts: first through
 * StartDamagePoints in order, then on into FullDamagePoints. Each blast damages the block at that
 * offset and may start a support effect on it. Finally the bomb destroys itself.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class DroneDiceBomb : BulletMove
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

        Vector3Int perfectPos = health.perfectPos;
        if (blockPositions.Value.Contains(perfectPos))
        {
            posToblock.Value[perfectPos].GetComponent<BlockEffect>().BombEffect(weaponPrefData.mainAnim, weaponPrefData.mainTexture, weaponPrefData.blockAnim, weaponPrefData.blockEffect);
            health.TakeDamage(weaponPrefData.damage);
        }


        CameraShake.instance.Shake(weaponPrefData.shakeDuration, weaponPrefData.shakeMagnitude);
        SoundManager.instance.PlaySound(bombSound);

        // The int overload of Random.Range excludes its upper bound, so max runs from 0 to length
        // - 1. Example: with 4 start points and explodeRadius 3, max is 0 to 6. A draw of 6 hits
        // all 4 start points plus FullDamagePoints[0] and [1]. FullDamagePoints therefore needs at
        // least explodeRadius - 1 entries.
        int length = weaponPrefData.StartDamagePoints.Length + weaponPrefData.explodeRadius;
        int max = Random.Range(0, length);

        for(int i = 0; i < max; i++)
        {
            if(i < weaponPrefData.StartDamagePoints.Length)
            {
                CarryOutSingleExplode(weaponPrefData.StartDamagePoints[i], perfectPos);
            }

            if (i >= weaponPrefData.StartDamagePoints.Length)
            {
                CarryOutSingleExplode(weaponPrefData.FullDamagePoints[i - weaponPrefData.StartDamagePoints.Length], perfectPos);
            }
        }


        Destroy(gameObject);
    }

    /// <summary>
    /// The offset is added to originalPos. A cell with no block is skipped with no effect and no
    /// support roll.
    /// </summary>
    public void CarryOutSingleExplode(Vector3Int damagePosition, Vector3Int originalPos)
    {
        Vector3Int pos = originalPos + damagePosition;
        if (!blockPositions.Value.Contains(pos))
        {
            return;
        }
        posToblock.Value[pos].GetComponent<BlockEffect>().BombEffect(weaponPrefData.sideAnim, weaponPrefData.sideTexture, weaponPrefData.blockAnim, weaponPrefData.blockEffect);
        posToblock.Value[pos].GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage);
        SupportPosition(pos);
    }
    /// <summary>
    /// A support effect starts with probability supportChance, and only when the cell above is
    /// empty and supportData is set.
    /// </summary>
    private void SupportPosition(Vector3Int position)
    {
        if (Random.Range(0f, 1f) > weaponPrefData.supportChance)
        {
            return;
        }

        if (blockPositions.Value.Contains(new Vector3Int(position.x, position.y + 1, position.z)))
        {
            return;
        }
        if (weaponPrefData.supportData != null)
        {
            posToblock.Value[position].GetComponent<SupportBlockScript>().StartEffect(weaponPrefData.supportData);
        }
    }
}
