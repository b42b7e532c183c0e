/*
 * Drives a downward laser that, on each RunUpdate call, draws beam segments and particles from
 * pooled objects and, once its fire cooldown runs out, damages blocks below it in one of three
 * modes picked by lazerState. Each mode has a paired effect method that runs on every call and a
 * damage method that runs only when fireTime has reached zero. Blocks are found either by a
 * physics raycast against damageLayer or by walking integer grid cells in the blockPositions set
 * and looking them up in posToBlock. Ammo is drawn from the shared weapon counts on a separate
 * timer. The reset event and OnDisable both return every active beam segment to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class LazerScript : MonoBehaviour
{
    [SerializeField] LayerMask damageLayer;

    /// <summary>
    /// Selects which effect and damage pair RunUpdate calls: Top hits only the first block under
    /// the laser, Through hits every block in the column, and LimitedThrough stops after
    /// lazerPenetration blocks.
    /// </summary>
    private enum LazerState
    {
        Top,
        Through,
        LimitedThrough
    }

    [SerializeField] LazerState lazerState;
    [SerializeField] private WeaponPrefData weaponPrefData;
    [SerializeField] private NewWeapon weapon;
    [SerializeField] private HashIntVector3D blockPositions;
    [SerializeField] private PosToBlock posToBlock;
    [SerializeField] private float ammoLast;
    [SerializeField] private ObjPool poolLazers;
    [SerializeField] private int maxRange;
    [SerializeField] private int offset;
    /// <summary>
    /// Y levels used by LazerThroughEffect, filled once in Awake from offset down to -maxRange + 1.
    /// </summary>
    List<int> heights = new List<int>();
    [SerializeField] private Texture spr;
    [SerializeField] private Color color;
    [SerializeField] ParticlePool lazerParticles;
    [SerializeField] private float particleRate;
    [SerializeField] private float particleOffset;
    [SerializeField] private IntHolder cubeLength;
    [SerializeField] private float lazerOffset;

    [SerializeField] private EmptyEvent reset;
    
    /// <summary>
    /// Counts down to the next ammo unit being taken from the weapon and is refilled to ammoLast
    /// each time one is taken.
    /// </summary>
    private float ammoTimer;
    
    /// <summary>
    /// Cooldown before the next damage tick; each damage method sets it back to lazerRate after a
    /// shot.
    /// </summary>
    private float fireTime;
    /// <summary>
    /// Throttles particles: the effect methods spawn particles only once it has run out, then set
    /// it to particleRate.
    /// </summary>
    private float particlesTime;

    private Bullets destroyScript;


    private void Awake()
    {
        ammoTimer = ammoLast;
        fireTime = weaponPrefData.lazerRate;
        particlesTime = 0;

        // Subscribed here and removed only in OnDestroy, so the reset event still clears beam
        // segments while this object is disabled.
        reset.Value += ResetLazers;

        // Example: offset 2 and maxRange 3 give heights 2, 1, 0, -1, -2.
        for(int i = offset; i > -maxRange; i--)
        {
            heights.Add(i);
        }
    }

    

    private void OnEnable()
    {
        LazerSound.instance.StartLazer();
    }

    /// <summary>
    /// All three timers fall on every call, so the effect is drawn on every call while damage and
    /// ammo use wait for fireTime.
    /// </summary>
    public void RunUpdate()
    {
        fireTime -= Time.deltaTime;
        particlesTime -= Time.deltaTime;
        ammoTimer -= Time.deltaTime;

        switch (lazerState)
        {
            case LazerState.Top:
                LazerTopEffect();
                break;
            case LazerState.Through:
                LazerThroughEffect();
                break;
            case LazerState.LimitedThrough:
                LimitedLazerThroughEffect();
                break;
        }

        if (fireTime > 0) return;

        // Ammo is checked only once fireTime has run out; one unit comes off both weapon counts
        // per ammoLast seconds of firing, and none while currentNumber is zero.
        if(ammoTimer < 0)
        {
            if (weapon.currentNumber > 0)
            {
                weapon.currentNumber--;
                weapon.actualNumber--;
                ammoTimer = ammoLast;
            }

        }

        switch (lazerState)
        {
            case LazerState.Top:
                LazerTop();
                break;
            case LazerState.Through:
                LazerThrough();
                break;
            case LazerState.LimitedThrough:
                LimitedLazerThrough();
                break;
        }
    }

    private void LazerTopEffect()
    {
        // The positions below come from the hit block's transform, not from the ray's contact
        // point.
        if (!Physics.Raycast(transform.position, Vector3.down, out var hit, 200, damageLayer)) return;

        Vector3 hitPos = hit.collider.gameObject.transform.position;

        if(particlesTime <= 0)
        {
            Vector3 particlePos = new Vector3(hitPos.x - 0.3f, hitPos.y + particleOffset, hitPos.z - 0.3f);

            lazerParticles.CreateObj(particlePos, color);
            particlesTime = particleRate;
        }

        // The beam starts at the truncated own height plus offset and steps down one unit per
        // segment while above the block; for example, y 5.7 with offset 2 and a block at y 0 gives
        // segments at 7 down to 1, each raised by lazerOffset.
        Vector3 spawnPos = new Vector3(hitPos.x, (int)transform.position.y + offset, hitPos.z);

        while(spawnPos.y > hitPos.y)
        {
            poolLazers.CreateObj(new Vector3(spawnPos.x, spawnPos.y + lazerOffset, spawnPos.z), spr);
            spawnPos = new Vector3(spawnPos.x, spawnPos.y - 1, spawnPos.z);
        }
       
    }
    private void LazerThroughEffect()
    {
        // The cell's x and z come from truncating this object's position, so every segment sits at
        // the same whole-number x and z.
        Vector2 pos = new Vector2((int)transform.position.x, (int)transform.position.z);

        RaycastHit[] hits = Physics.RaycastAll(transform.position, Vector3.down, 200, damageLayer);
        // Copies heights so each call starts from the full column; levels holding a hit block are
        // removed, and each remaining level gets a segment half a unit up.
        List<int> currentHeights = new List<int>(heights);


        for(int i = 0; i < hits.Length; i++)
        {
            // The block's y is cast to int, so a level is cleared only when the collider's y
            // truncates to that exact height.
            currentHeights.Remove((int)hits[i].collider.transform.position.y);
        }

        foreach (int height in currentHeights)
        {
            Vector3 truePos = new Vector3(pos.x, height + 0.5f, pos.y);
            poolLazers.CreateObj(truePos, spr);
        }

        if (particlesTime > 0) return;

        foreach(RaycastHit hit in hits)
        {
            Vector3 particlePos = hit.collider.gameObject.transform.position;
            // Skips blocks with another block directly above, so particles appear only on exposed
            // top faces.
            if (blockPositions.Value.Contains(new Vector3Int((int)particlePos.x, (int)particlePos.y + 1, (int)particlePos.z))) continue;

            Vector3 truePos = new Vector3(particlePos.x - 0.3f, particlePos.y + particleOffset, particlePos.z - 0.3f);
            lazerParticles.CreateObj(truePos, color);
        }
        particlesTime = particleRate;
    }

    /// <summary>
    /// A grid-based form of LazerThroughEffect: the raycast only gates it, and cells are tested
    /// against blockPositions instead of colliders, from offset down to -cubeLength - offset + 1,
    /// with a segment drawn at each empty cell.
    /// </summary>
    public void NewLazerThroughEffect()
    {
        if (!Physics.Raycast(transform.position, Vector3.down, 200, damageLayer)) return;

        Vector3Int pos = new Vector3Int((int)transform.position.x, offset, (int)transform.position.z);


        for (int i = offset; i > -cubeLength.Value - offset; i--)
        {
            Vector3Int newPos = new Vector3Int(pos.x, i, pos.z);
            if (blockPositions.Value.Contains(newPos)) continue;

            Vector3 truePos = new Vector3(newPos.x, newPos.y + 0.3f, newPos.z);
            poolLazers.CreateObj(truePos, spr);
        }

        if (particlesTime > 0) return;

        for (int i = offset; i > -cubeLength.Value - offset; i--)
        {
            Vector3Int newPos = new Vector3Int(pos.x, i, pos.z);
            // Particles are limited to the block range 0 to -cubeLength, and appear only on
            // occupied cells whose cell above is empty.
            if (newPos.y <= 0 && newPos.y >= -cubeLength.Value)
            {
                if (!blockPositions.Value.Contains(newPos)) continue;
                if (blockPositions.Value.Contains(new Vector3Int(newPos.x, newPos.y + 1, newPos.z))) continue;


                Vector3 truePos = new Vector3(newPos.x - 0.3f, newPos.y + particleOffset, newPos.z - 0.3f);
                lazerParticles.CreateObj(truePos, color);
            }
        }
        particlesTime = particleRate;
    }

    private void LazerThrough()
    {
        // A ray hit only gates the shot; the damage itself walks grid cells from y 0 down to
        // -(cubeLength - 1) and hits each occupied one.
        if (!Physics.Raycast(transform.position, Vector3.down, 200, damageLayer)) return;

        Vector3Int pos = new Vector3Int((int)transform.position.x, 0, (int)transform.position.z);


        for (int i = 0; i > -cubeLength.Value; i--)
        {
            Vector3Int newPos = new Vector3Int(pos.x, i, pos.z);
           if(blockPositions.Value.Contains(newPos))
            {
                posToBlock.Value[newPos].GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage);
            }
        }

        // fireTime is reset only when the ray hit something, so after a miss the damage step runs
        // again on the next call.
        fireTime = weaponPrefData.lazerRate;
    }

    private void LimitedLazerThrough()
    {
        if (!Physics.Raycast(transform.position, Vector3.down, 200, damageLayer)) return;

        Vector3Int pos = new Vector3Int((int)transform.position.x, 0, (int)transform.position.z);
        int hitBlocks = 0;
   

        // Example: with lazerPenetration 2 and blocks at y 0, -1 and -3, the blocks at 0 and -1
        // are damaged and the loop stops before -3.
        for (int i = 0; i > -cubeLength.Value; i--)
        {
            Vector3Int newPos = new Vector3Int(pos.x, i, pos.z);
            if (blockPositions.Value.Contains(newPos))
            {
                posToBlock.Value[newPos].GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage);
                hitBlocks++;
                if (hitBlocks >= weaponPrefData.lazerPenetration)
                    break;

            }
        }

        fireTime = weaponPrefData.lazerRate;
    }

    private void LimitedLazerThroughEffect()
    {
        // The visual side of LimitedLazerThrough: segments fill empty cells from offset downward
        // until lazerPenetration blocks have been passed.
        if (!Physics.Raycast(transform.position, Vector3.down, 200, damageLayer)) return;

        int hitBlocks = 0;

        Vector3Int pos = new Vector3Int((int)transform.position.x, offset, (int)transform.position.z);


        for (int i = offset; i > -cubeLength.Value - offset; i--)
        {
            Vector3Int newPos = new Vector3Int(pos.x, i, pos.z);
            if (blockPositions.Value.Contains(newPos))
            {
                hitBlocks++;
                continue;
            }
            // The count is checked only at empty cells, so with penetration 2 the beam is drawn
            // above and between the first two blocks and stops at the first empty cell after the
            // second.
            if (hitBlocks >= weaponPrefData.lazerPenetration) break;

            Vector3 truePos = new Vector3(newPos.x, newPos.y + 0.3f, newPos.z);
            poolLazers.CreateObj(truePos, spr);
        }

        if (particlesTime > 0) return;
        // Recounted from zero because the particle pass walks the column again from offset.
        hitBlocks = 0;


        for (int i = offset; i > -cubeLength.Value - offset; i--)
        {
            Vector3Int newPos = new Vector3Int(pos.x, i, pos.z);
            if (blockPositions.Value.Contains(newPos))
            {
                hitBlocks++;
            }
            if (newPos.y <= 0 && newPos.y >= -cubeLength.Value)
            {
                if (!blockPositions.Value.Contains(newPos)) continue;
                if (blockPositions.Value.Contains(new Vector3Int(newPos.x, newPos.y + 1, newPos.z))) continue;
                // hitBlocks already includes this cell, so particles can show only on the first
                // lazerPenetration blocks counted, and only on those with an empty cell above.
                if (hitBlocks > weaponPrefData.lazerPenetration) continue;


                Vector3 truePos = new Vector3(newPos.x - 0.3f, newPos.y + particleOffset, newPos.z - 0.3f);
                lazerParticles.CreateObj(truePos, color);
            }
        }
        particlesTime = particleRate;
    }

    private void LazerTop()
    {
        // Damages only the first block the ray meets, and spawns its particles on every shot
        // without the particlesTime throttle.
        if (!Physics.Raycast(transform.position, Vector3.down, out var hit, 200.0f, damageLayer)) return;

        Vector3 hitPos = hit.collider.gameObject.transform.position;
        hit.collider.gameObject.GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage);

        Vector3 particlePos = new Vector3(hitPos.x - 0.3f, hitPos.y + particleOffset, hitPos.z - 0.3f);
        lazerParticles.CreateObj(particlePos, color);

        fireTime = weaponPrefData.lazerRate;
    }

    private void OnDisable()
    {
        // Returns every active beam segment to the pool, so none remain after the laser is
        // switched off.
        poolLazers.DisableActive();
    }

    private void OnDestroy()
    {
        reset.Value -= ResetLazers;
    }

    private void ResetLazers()
    {
        // Does the same cleanup as OnDisable, but is run by the shared reset event even while this
        // component stays enabled.
        poolLazers.DisableActive();
    }


}
