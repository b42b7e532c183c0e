/*
 * Spike projectile that damages the block it touches and ticks its spike controller. When
 * damagePoints are set, it also damages every registered block at those offsets with a bomb
 * effect, and bomb spikes also play a hit effect and a sound. It removes itself from the spikes
 * map when destroyed or when spikes are removed.
 */
using UnityEngine;

public class SpikeScript : BulletMove
{
    [SerializeField] PosToBlock posToblock;
    [SerializeField] HashIntVector3D blockPositions;
    [SerializeField] bool isBomb;
    [SerializeField] AudioClip clip;
    [SerializeField] XZtoGameOBjects spikes;
    [SerializeField] private SpikeController spikeController;

    protected override void DealDamage()
    {
        if (objToDamage == null) return;

        BlockHealth blockHealth = objToDamage.GetComponentInChildren<BlockHealth>();

        Vector3Int pos = blockHealth.perfectPos;

        GameObject posObject = posToblock.Value[pos];
        blockHealth.TakeDamage(weaponPrefData.damage);

        spikeController.TickDown();

        if (isBomb)
        {
            posObject.GetComponent<BlockEffect>().BlockHit(weaponPrefData.blockAnim, weaponPrefData.blockEffect);
        }

        // A null damagePoints list ends the method here, which also skips the bomb sound at the
        // end.
        if (weaponPrefData.damagePoints == null) return;
        if (weaponPrefData.damagePoints.Count > 0)
        {
            foreach(Vector3Int position in weaponPrefData.damagePoints)
            {
                // Example: damagePoints (1,0,0) and (-1,0,0) at pos (3,0,2) check (4,0,2) and
                // (2,0,2); empty cells are skipped.
                Vector3Int newPos = pos + position;

                if(blockPositions.Value.Contains(newPos))
                {
                    var newObject = posToblock.Value[newPos];
                    newObject.GetComponentInChildren<BlockEffect>().BombEffect(weaponPrefData.sideAnim, weaponPrefData.sideTexture, 
                        weaponPrefData.blockAnim, weaponPrefData.blockEffect);
                    newObject.GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage);
                }
            }
        }

        // Only bombs play the sound, and only after all offset damage is done.
        if (!isBomb) return;

        SoundManager.instance.PlaySound(clip);
    }

    private void OnDestroy()
    {
        base.OnDestroy();
        if (spikes.Value.ContainsValue(gameObject)) spikes.Remove(gameObject);
    }

    protected override void RemoveSpikes()
    {
        if (spikes.Value.ContainsValue(gameObject)) spikes.Remove(gameObject);
        base.RemoveSpikes();
    }

}
