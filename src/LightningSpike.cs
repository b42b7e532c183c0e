/*
 * Spike projectile that ticks down its spike controller on each contact with an active block and,
 * once per reset, starts chain lightning at a registered block. It also removes itself from the
 * spikes map when destroyed or when spikes are removed.
 */
using UnityEngine;

public class LightningSpike : BulletMove
{
    [SerializeField] HashIntVector3D blockPositions;
    [SerializeField] private LightningScript lightningScript;
    [SerializeField] XZtoGameOBjects spikes;
    [SerializeField] private SpikeController spikeController;
    [HideInInspector] public bool exploded;
    protected override void DealDamage()
    {
        if (objToDamage == null) return;
        if (!objToDamage.activeSelf) return;
        if (exploded) return;

        BlockHealth blockHealth = objToDamage.GetComponentInChildren<BlockHealth>();
        // The tick happens before the destroyed check, so contact with an already destroyed block
        // still counts.
        spikeController.TickDown();

        if (blockHealth.destroyed) return;
        Vector3Int pos = blockHealth.perfectPos;

        if (blockPositions.Value.Contains(pos))
        {
            exploded = true;
            lightningScript.StartLightning(pos);
        }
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
