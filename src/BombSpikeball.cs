/*
 * Spreads damage outward from the first block it hits in square rings, one ring every delayTime
 * seconds. DealDamage records the hit block and sets exploded. From then on Continuos stops
 * deferring to the base: it counts timer down and calls CarryOutExplosion each time timer reaches
 * zero. When the ring index passes the damage-point tables, the bomb clears exploded and
 * currentSpread instead of destroying itself, so control goes back to the base behaviour.
 */
using UnityEngine;

public class BombSpikeball : GeneralBomb
{
    [Tooltip("Controller which manages the spike ball")]
    [SerializeField] private SpikeController spikeController;
    /// <summary>Delay inbetween explosions</summary>
    [SerializeField] protected float delayTime;
    /// <summary>Initial script for the block that got hit first</summary>
    protected BlockHealth initialScript;
    /// <summary>Current Radius of explosion</summary>
    protected int currentSpread;
    /// <summary>Bool if it has exploded</summary>
    protected bool exploded;
    /// <summary>current timer</summary>
    protected float timer;

    protected override void DealDamage()
    {

        // Skipping when already exploded keeps later hits from replacing initialScript while rings
        // are still spreading.
        if (objToDamage == null)
        {
            return;
        }
        if (exploded)
        {
            return;
        }

        // Every ring is offset from this block's perfectPos.
        initialScript = objToDamage.GetComponentInChildren<BlockHealth>();
        SoundManager.instance.PlaySound(bombSound);
        spikeController.TickDown();
        exploded = true;
    }

    protected override void Continuos()
    {
        if (!exploded)
        {
            base.Continuos();
            return;
        }

        // timer is zero or below whenever a new spread starts, so the centre hit lands on the next
        // Continuos call.
        timer -= Time.deltaTime;
        if (timer > 0)
        {
            return;
        }


        CarryOutExplosion();
    }

    /// <summary>Carrying out explosion with a delay between each damaged of a circle pattern</summary>
    protected virtual void CarryOutExplosion()
    {
        if (currentSpread == 0)
        {
            BlockHitDamage(initialScript.perfectPos);
            timer = delayTime;
            currentSpread++;
            return;
        }
        // Ring n covers indices from (2n-1)^2-1 up to (2n+1)^2-1. Ring 1 is 0..7, the eight cells
        // around the centre of a 3x3 square, and ring 2 is 8..23.
        int currentRad = currentSpread * 2 + 1;
        int pastRad = (currentSpread - 1) * 2 + 1;

        int damageCount = currentRad * currentRad - 1;
        for (int i = pastRad * pastRad - 1; i < damageCount; i++)
        {
            // The first index past StartDamagePoints.Length plus explodeRadius ends the spread,
            // even partway through a ring.
            if (i >= weaponPrefData.StartDamagePoints.Length + weaponPrefData.explodeRadius)
            {
                exploded = false;
                currentSpread = 0;
                return;
            }

            if (i < weaponPrefData.StartDamagePoints.Length)
            {
                Vector3Int realPos = initialScript.perfectPos + weaponPrefData.StartDamagePoints[i];
                DamagePoint(realPos, false);
            }

            if (i >= weaponPrefData.StartDamagePoints.Length)
            {
                Vector3Int realPos = initialScript.perfectPos + weaponPrefData.FullDamagePoints[i - weaponPrefData.StartDamagePoints.Length];
                DamagePoint(realPos, false);
            }


        }

        timer = delayTime;

        currentSpread++;
    }
}
