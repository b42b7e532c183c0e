/*
 * A bomb that sets off delayed follow-up blasts. On the first hit, DealDamage hides the visuals,
 * stops the rigidbody, and damages the struck block and the cells at its FullDamagePoints offsets.
 * It then marks the bomb exploded and picks clusterCount distinct random indexes into doubleCube.
 * After that, ExplodeMove no longer uses the base movement. Instead it counts down clusterDelay
 * and, each time the timer runs out, blasts at startPos plus the next chosen offset. The object is
 * destroyed once all the offsets are used.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class ClusterBomb : BulletMove
{
    [SerializeField]
    private ClusterData data;

    [SerializeField]
    private HashIntVector3D blockPositions;

    [SerializeField]
    private AudioClip bombSound;

    [SerializeField]
    private SpriteRenderer rend;

    [SerializeField]
    private GameObject particles;

    [SerializeField]
    Vector3Int[] doubleCube;

    private Vector3Int startPos;

    private bool exploded;

    private float timer;

    private int clusterCounter;

    private int[] explodePosIndexes;

    private void OnEnable()
    {
        // Only the timer is set here; exploded and clusterCounter keep whatever values they
        // already had.
        timer = data.clusterDelay;
    }
    protected override void DealDamage()
    {
        if (objToDamage == null)
        {
            return;
        }
        // This guard keeps later contacts from starting a second primary blast while the cluster
        // sequence runs.
        if(exploded)
        {
            return;
        }
        rend.enabled = false;
        particles.SetActive(false);
        rb.linearVelocity = Vector3.zero;
        BlockHealth health = objToDamage.GetComponentInChildren<BlockHealth>();

        if (health.destroyed)
        {
            return;
        }
        Vector3Int perfectPos = health.perfectPos;
        // startPos fixes the centre that every cluster offset is measured from.
        startPos = health.perfectPos;
        if (blockPositions.Value.Contains(perfectPos))
        {
            BlockManager.Instance.GetBlock(perfectPos).GetComponent<BlockEffect>().BombEffect(weaponPrefData.mainAnim, weaponPrefData.mainTexture, weaponPrefData.blockAnim, weaponPrefData.blockEffect);
            health.TakeDamage(weaponPrefData.damage);
        }

        CameraShake.instance.Shake(weaponPrefData.shakeDuration, weaponPrefData.shakeMagnitude);
        SoundManager.instance.PlaySound(bombSound);

        foreach(Vector3Int point in weaponPrefData.FullDamagePoints)
        {
            Vector3Int pos = perfectPos + point;
            if (blockPositions.Value.Contains(pos))
            {
                BlockManager.Instance.GetBlock(pos).GetComponent<BlockEffect>().BombEffect(weaponPrefData.sideAnim, weaponPrefData.sideTexture, weaponPrefData.blockAnim, weaponPrefData.blockEffect);
                BlockManager.Instance.GetBlock(pos).GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage);
            }
        }
        exploded = true;
        explodePosIndexes = ReturnRandomIndexes();
    }

    /// <summary>
    /// Before the explosion, movement is left to BulletMove. After it, this method drives the
    /// cluster timer instead.
    /// </summary>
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
        // This check runs only after the timer has expired, so destruction comes one more delay
        // after the last blast.
        if (clusterCounter >= data.clusterCount)
        {
            Destroy(gameObject);
            return;
        }

        // Example: startPos (4,2,4) plus a doubleCube entry of (2,0,0) blasts at (6,2,4).
        Vector3Int clusterPos = startPos + doubleCube[explodePosIndexes[clusterCounter]];
        clusterCounter++;
        // When the cell is empty, the timer is not reset, so the next offset is tried on the
        // following frame.
        if(!blockPositions.Value.Contains(clusterPos))
        {
            return;
        }
        CarryOutExplosion(clusterPos);
        timer = data.clusterDelay;
        
    }

    /// <summary>
    /// Keeps drawing until the set holds clusterCount distinct indexes; duplicate draws add
    /// nothing. clusterCount must not exceed doubleCube.Length, or the loop never ends. For
    /// example, the draws 5, 5, 1, 6 give three indexes.
    /// </summary>
    private int[] ReturnRandomIndexes()
    {
        HashSet<int> hashSet = new HashSet<int>();
        while (hashSet.Count < data.clusterCount)
        {
            hashSet.Add(Random.Range(0, doubleCube.Length));
        }

        int[] array = new int[hashSet.Count];

        int index = 0;
        foreach (int num in hashSet)
        {
            array[index] = num;
            index++;
        }

        return array;
    }

    /// <summary>
    /// One follow-up blast: it damages the centre block, then each FullDamagePoints offset from
    /// that position, with a shake and a sound.
    /// </summary>
    private void CarryOutExplosion(Vector3Int position)
    {

        if (blockPositions.Value.Contains(position))
        {
            BlockManager.Instance.GetBlock(position).GetComponent<BlockEffect>().BombEffect(weaponPrefData.sideAnim, weaponPrefData.sideTexture, weaponPrefData.blockAnim, weaponPrefData.blockEffect);
            BlockManager.Instance.GetBlock(position).GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage);
        }

        CameraShake.instance.Shake(weaponPrefData.shakeDuration, weaponPrefData.shakeMagnitude);
        SoundManager.instance.PlaySound(bombSound);

        foreach (Vector3Int point in weaponPrefData.FullDamagePoints)
        {
            Vector3Int pos = position + point;
            if (blockPositions.Value.Contains(pos))
            {
                BlockManager.Instance.GetBlock(pos).GetComponent<BlockEffect>().BombEffect(weaponPrefData.sideAnim, weaponPrefData.sideTexture, weaponPrefData.blockAnim, weaponPrefData.blockEffect);
                BlockManager.Instance.GetBlock(pos).GetComponentInChildren<BlockHealth>().TakeDamage(weaponPrefData.damage);
            }
        }
    }
}
