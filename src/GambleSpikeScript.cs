/*
 * Spike bomb that, after its first hit, damages the hit block and then spherical shells of growing
 * radius around it, one shell per delayTime, up to a random radius chosen on impact. Shells are
 * found by physics overlap on damageLayer rather than offset tables. When the radius is passed, or
 * the centre block lacks BlockHealth or BlockEffect, it clears exploded and returns to the base
 * Continuos behaviour instead of destroying itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class GambleSpikeScript : GeneralBomb
{
    [Tooltip("How far it will spread")]
    private int gambleRadius;
    [Tooltip("The script which manages the spikes")]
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

        if (objToDamage == null)
        {
            return;
        }
        if (exploded)
        {
            return;
        }
        // Inactive targets are ignored, so the spike controller is not ticked for them.
        if (!objToDamage.activeSelf)
        {
            return;
        }
        spikeController.TickDown();

        initialScript = objToDamage.GetComponentInChildren<BlockHealth>();
        SoundManager.instance.PlaySound(bombSound);
        exploded = true;
        // Int Random.Range excludes its upper bound, so the radius is 1 to explodeRadius
        // inclusive.
        gambleRadius = Random.Range(1, weaponPrefData.explodeRadius + 1);
        currentSpread = 0;
    }

    protected override void Continuos()
    {
        if (!exploded)
        {
            base.Continuos();
            return;
        }

        timer -= Time.deltaTime;
        if (timer > 0)
        {
            return;
        }
        CarryOutExplosion();
    }

    protected virtual void CarryOutExplosion()
    {
        int last = currentSpread - 1;
        int current = currentSpread;

        if (currentSpread == 0)
        {
            GameObject hitObject = BlockManager.Instance.GetBlock(initialScript.perfectPos);
            BlockHealth hitScript = hitObject.GetComponentInChildren<BlockHealth>();
            BlockEffect effect = hitObject.GetComponentInChildren<BlockEffect>();

            // Without both components the spread is abandoned and the bomb is ready for another
            // hit.
            if(hitScript == null || effect == null)
            {
                exploded = false;
                currentSpread = 0;
                timer = delayTime;
                return;
            }

            hitScript.TakeDamage(weaponPrefData.damage);
            hitObject.GetComponent<BlockEffect>().BlockHit(weaponPrefData.blockAnim, weaponPrefData.blockEffect);

            timer = delayTime;
            currentSpread++;
            return;
        }

        if(current > gambleRadius)
        {
            currentSpread = 0;
            timer = delayTime;
            exploded = false;
            return;
        }

        // Shell n uses overlap spheres of radius n and n-1 around perfectPos; for ring 1 the inner
        // sphere has radius 0.
        Collider[] colliders = Physics.OverlapSphere(initialScript.perfectPos, current, damageLayer);
        Collider[] lastColliders = Physics.OverlapSphere(initialScript.perfectPos, last, damageLayer);

        HashSet<Collider> newColliders = ConversionUtil.ArrayToHashSet(colliders);
        HashSet<Collider> oldColliders = ConversionUtil.ArrayToHashSet(lastColliders);

        // The loop below acts on what HashRemoval returns when given the radius-n set and the
        // radius-(n-1) set.
        newColliders = ConversionUtil.HashRemoval(newColliders, oldColliders);

        foreach (Collider collider in newColliders)
        {
            BlockHealth blockHealth = collider.GetComponentInChildren<BlockHealth>();
            // A collider whose block reports the centre's perfectPos takes plain damage instead of
            // DamagePoint.
            if (blockHealth != null && blockHealth.perfectPos != initialScript.perfectPos)
            {
                DamagePoint(blockHealth.perfectPos, false);
            }
            else if (blockHealth != null)
            {
                blockHealth.TakeDamage(weaponPrefData.damage);
            }

        }

        timer = delayTime;

        currentSpread++;
    }
}
