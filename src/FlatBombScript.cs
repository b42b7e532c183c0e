/*
 * Base for the spreading bombs. On its first hit it hides its sprite and particles, stops its
 * rigidbody and records the hit block. ExplodeMove then fires CarryOutExplosion each time timer
 * runs out. Each call damages the next square ring of offsets, taken from StartDamagePoints and
 * then FullDamagePoints, and the object is destroyed once the index passes
 * StartDamagePoints.Length plus explodeRadius. Subclasses override CarryOutExplosion to change the
 * ring shape or the damage call.
 */
using UnityEngine;

public class FlatBombScript : GeneralBomb
{
    /// <summary>The delay between each explosion</summary>
    [SerializeField] protected float delayTime;
    [SerializeField] protected SpriteRenderer spriteRenderer;
    [SerializeField] private GameObject particles;
    /// <summary>The script for the block that it hit first; for perfect pos</summary>
    protected BlockHealth initialScript;
    /// <summary>the current explosion spread</summary>
    protected int currentSpread;
    /// <summary>Bool if it has exploded yet or not<</summary>
    protected bool exploded;
    /// <summary>About of time left before it explodes again</summary>
    protected float timer;

    /// <summary>
    /// Resetting here makes each enable start unexploded, with the centre hit first.
    /// </summary>
    private void OnEnable()
    {
        currentSpread = 0;
        exploded = false;
    }

    protected override void DealDamage()
    {
        if(objToDamage == null)
        {
            return;
        }
        if (exploded)
        {
            return;
        }
        SoundManager.instance.PlaySound(bombSound);
        initialScript = objToDamage.GetComponentInChildren<BlockHealth>();
        exploded = true;
        if(particles != null)
        {
            particles.SetActive(false);
        }
        // The object stays alive until the last ring, so it is hidden and held in place in the
        // meantime.
        spriteRenderer.enabled = false;
        rb.linearVelocity = Vector3.zero;
    }

    protected override void ExplodeMove()
    {
        if (!exploded)
        {
            base.ExplodeMove();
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
        // At currentSpread 0 these values come out as 1, -1, 0 and 0, but they go unused because
        // the centre branch returns first.
        int currentRad = currentSpread * 2 + 1;
        int pastRad = (currentSpread - 1) * 2 + 1;
        int damageCount = currentRad * currentRad - 1;
        int pastLoop = pastRad * pastRad - 1;

        if (currentSpread == 0)
        {
            DamagePoint(initialScript.perfectPos, true);
            timer = delayTime;
            currentSpread++;
            return;
        }
        for (int i = pastLoop; i < damageCount; i++)
        {
            // Destroying here ends the spread, even partway through a ring.
            if (i >= weaponPrefData.StartDamagePoints.Length + weaponPrefData.explodeRadius)
            {
                Destroy(gameObject);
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
