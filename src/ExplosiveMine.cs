/*
 * Attaches a mine to a struck block and detonates when that block's BlockHealth.OnDestroy event
 * fires. The first blast plays the main effect on the centre block and damages every
 * FullDamagePoints neighbour. It then draws distinct random indexes into doubleCube. After that,
 * Continuos counts down clusterDelay and runs CarryOutExplosion at startPos plus the next chosen
 * offset, until clusterCount slots are used and the mine destroys itself. Until the first blast,
 * movement is left to the base Continuos.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ExplosiveMine extends BulletMove. It attaches to the block it hits and explodes when that block is destroyed:
///  —plays the main effect on the center
///  —deals damage to each full damage offset
///  —schedules up to clusterCount extra explosions at randomized double‑cube offsets
/// </summary>
public class ExplosiveMine : BulletMove
{
    [SerializeField] private PosToBlock posToblock;
    [SerializeField] private HashIntVector3D blockPositions;
    [SerializeField] private AudioClip bombSound;
    [SerializeField] private XZtoGameOBjects spikes;
    [SerializeField] private ClusterData data;
    [SerializeField] private SpriteRenderer rend;


    [SerializeField] private Vector3Int[] doubleCube;

    // Internal state
    private BlockHealth healthScript;
    /// <summary>
    /// Centre that every cluster offset is added to.
    /// </summary>
    private Vector3Int startPos;
    /// <summary>
    /// Switches Continuos from base movement to cluster timing.
    /// </summary>
    private bool exploded;
    /// <summary>
    /// Reset in OnEnable, so the first cluster blast comes clusterDelay after the main one.
    /// </summary>
    private float timer;
    /// <summary>
    /// How many doubleCube slots have been used, each one a blast or a skip.
    /// </summary>
    private int clusterCounter;
    private int[] explodePosIndexes;
    private void OnEnable()
    {
        timer = data.clusterDelay;
    }

    protected override void DealDamage()
    {
        // Does no damage on contact; it only waits for the block to be destroyed.
        healthScript = objToDamage.GetComponentInChildren<BlockHealth>();
        healthScript.OnDestroy += BombExplode;
    }

    void BombExplode()
    {
        if (objToDamage == null)
        {
            return;
        }

        if(exploded)
        {
            return;
        }

        // Unsubscribing first stops the handler from running again for this block.
        healthScript.OnDestroy -= BombExplode;
        rend.enabled = false;
        rb.linearVelocity = Vector3.zero;

        // Returns without exploding if the block is already flagged as destroyed; exploded stays
        // false.
        if (healthScript.destroyed)
        {
            return;
        }

        Vector3Int position = healthScript.perfectPos;
        startPos = healthScript.perfectPos;

        if (blockPositions.Value.Contains(position))
        {
            // The centre block only gets the main effect here, with no damage.
            BlockManager.Instance.GetBlock(position).GetComponent<BlockEffect>().BombEffect(
                weaponPrefData.mainAnim, weaponPrefData.mainTexture, weaponPrefData.blockAnim,weaponPrefData.blockEffect);
        }
                
        SoundManager.instance.PlaySound(bombSound);

        foreach (Vector3Int point in weaponPrefData.FullDamagePoints)
        {
            Vector3Int pos = position + point;

            if (blockPositions.Value.Contains(pos))
            {
                BlockManager.Instance.GetBlock(pos).GetComponent<BlockEffect>().BombEffect(
                    weaponPrefData.sideAnim, weaponPrefData.sideTexture, weaponPrefData.blockAnim, weaponPrefData.blockEffect);
                BlockManager.Instance.GetBlock(pos).GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage);
                
            }
        }

        // Set only after the damage pass, so cluster timing starts from this frame.
        exploded = true;

        explodePosIndexes = ReturnRandomIndexes();

    }

    /// <summary>
    /// After the first explosion, trigger up to clusterCount random cube explosions.
    /// </summary>
    protected override void Continuos()
    {
        if(!exploded)
        {
            base.Continuos();
            return;
        }

        timer -= Time.deltaTime;

        if (timer > 0)
        {
            return;
        }

        // With clusterCount 3, three ticks use indexes 0 to 2 and the fourth tick destroys the
        // mine.
        if (clusterCounter >= data.clusterCount)
        {
            Destroy(gameObject);
            return;
        }

        Vector3Int newPos = startPos + doubleCube[explodePosIndexes[clusterCounter]];
        clusterCounter++;

        // A missing block still uses a slot; the timer is not reset, so the next offset is tried
        // on the next frame.
        if(!blockPositions.Value.Contains(newPos))
        {
            return;
        }
        // Damage center
        CarryOutExplosion(newPos);

        // Only a blast that ran waits a full clusterDelay before the next one.
        timer = data.clusterDelay;
    }

    /// <summary>
    /// Draws distinct indexes into doubleCube until clusterCount are collected, which needs
    /// doubleCube to hold at least clusterCount entries. The order is whatever the HashSet yields
    /// when enumerated.
    /// </summary>
    int[] ReturnRandomIndexes()
    {
        HashSet<int> generatedNum = new HashSet<int>();

        while(generatedNum.Count < data.clusterCount)
        {
            generatedNum.Add(UnityEngine.Random.Range(0, doubleCube.Length));
        }

        int[] finalNum = new int[generatedNum.Count];

        int counter = 0;
        foreach (int n in generatedNum)
        {
             finalNum[counter] = n;
             counter++;
        }

        return finalNum;
    }


    /// <summary>
    /// Explodes at position, damaging the center and each full damage offset.
    /// </summary>
    void CarryOutExplosion(Vector3Int position)
    {
        // Unlike the first blast, the centre here gets the side effect plus damage, and the camera
        // shakes.
        if (blockPositions.Value.Contains(position))
        {
            BlockManager.Instance.GetBlock(position).GetComponent<BlockEffect>().BombEffect(
                weaponPrefData.sideAnim, weaponPrefData.sideTexture, weaponPrefData.blockAnim, weaponPrefData.blockEffect);
            BlockManager.Instance.GetBlock(position).GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage);
            
        }
        CameraShake.instance.Shake(weaponPrefData.shakeDuration, weaponPrefData.shakeMagnitude);
        SoundManager.instance.PlaySound(bombSound);

        foreach (Vector3Int point in weaponPrefData.FullDamagePoints)
        {
            Vector3Int pos = position + point;

            if (blockPositions.Value.Contains(pos))
            {
                BlockManager.Instance.GetBlock(pos).GetComponent<BlockEffect>().BombEffect(
                    weaponPrefData.sideAnim, weaponPrefData.sideTexture, weaponPrefData.blockAnim, weaponPrefData.blockEffect);
                BlockManager.Instance.GetBlock(pos).GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage);
            }
        }
    }

    void OnDestroy()
    {
        // Runs BulletMove's cleanup first, then removes this mine from spikes.
        base.OnDestroy();
        if(spikes.Value.ContainsValue(gameObject))
        {
            spikes.Remove(gameObject);
            
        }
        
        
    }

}
