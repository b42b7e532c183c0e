/*
 * Runs chain lightning across the block grid as a timed state machine. StartLightning damages a
 * first block and arms the chain, and each Update step after lightningDelay spreads damage from
 * the current front of hit blocks to neighbours given by squarePos offsets. The first step and any
 * step listed in chainSplits pick several neighbours per block, while other steps pick one at
 * random. When chainLength steps have run or the front is empty, a plain instance destroys its
 * GameObject, and a spike instance resets itself and its spike so it can fire again.
 */
using System.Collections.Generic;
using UnityEngine;

public class LightningScript : MonoBehaviour
{
    [SerializeField] LightningData lightningData;
    [SerializeField] HashIntVector3D blockPositions;
    [SerializeField] AudioClip lightningBlockSound;

    /// <summary>
    /// Offsets tried from each front block; a neighbour counts only if it is in blockPositions and
    /// its GameObject is active.
    /// </summary>
    [SerializeField] Vector3Int[] squarePos;

    [SerializeField] private bool isSpike;
    [SerializeField] private LightningSpike spikeScript;
    /// <summary>
    /// Blocks a new chain while one is running; only the spike reset path sets it back to true.
    /// </summary>
    bool canStart = true;

    private void Awake()
    {
        lightningStarted = false;
        blocksHit = new HashSet<Vector3Int>();
    }

    /// <summary>
    /// The current front of the chain, replaced by the newly hit set at each step; earlier blocks
    /// are not remembered, so a block may be hit again later.
    /// </summary>
    private HashSet<Vector3Int> blocksHit;
    bool lightningStarted;
    private float timer;

    private int currentChainLength;


    /// <summary>
    /// Ignored for unknown positions or while a chain is running. Otherwise the origin block is hit
    /// at once, and because timer is zeroed the first spread happens on the next Update.
    /// </summary>
    public void StartLightning(Vector3Int blockPos)
    {
        if(!blockPositions.Value.Contains(blockPos))
        {
            return;
        }

        if (!canStart)
        {
            return;
        }

        



        blocksHit.Clear();

        currentChainLength = 0;
        timer = 0;

        GameObject block = BlockManager.Instance.GetBlock(blockPos);

        block.GetComponentInChildren<BlockEffect>().BlockHit(lightningData.blockAnim, lightningData.blockEffect);

        block.GetComponentInChildren<BlockHealth>().TakeDamage(lightningData.damage);

        blocksHit.Add(blockPos);
        lightningStarted = true;

        canStart = false;
        
    }

    private void Update()
    {
        if (!lightningStarted) return;
        timer -= Time.deltaTime;

        if(timer > 0f) return;
        // Example: chainLength 3 with chainSplits containing 2 runs a multi-hit step at length 0,
        // a single hop at 1 and a split at 2, then finishes when the length reaches 3.
        if(currentChainLength >= lightningData.chainLength || blocksHit.Count == 0)
        {
            if (!isSpike)
            {
                Destroy(gameObject);
            }
            if (isSpike)
            {
                canStart = true;
                lightningStarted = false;
                // Clearing exploded lets the owning spike trigger lightning again on its next hit.
                spikeScript.exploded = false;
                currentChainLength = 0;
            }
            return;
        }

        if(currentChainLength == 0)
        {
            HitMultipleBlocks(lightningData.chainNumber);
            currentChainLength++;
            SoundManager.instance.PlaySound(lightningBlockSound);
            timer = lightningData.lightningDelay;
            return;
        }
        

        if (CheckIfLightningSplits())
        {
            HitMultipleBlocks(lightningData.splitNumber);
            SoundManager.instance.PlaySound(lightningBlockSound);
            currentChainLength++;
            timer = lightningData.lightningDelay;
            
            return;
        }
        HitBlocks();
        SoundManager.instance.PlaySound(lightningBlockSound);
        currentChainLength++;
        timer = lightningData.lightningDelay;
    }

    private void HitBlocks()
    {
        // Hop targets are gathered in a set, so two front blocks landing on the same neighbour
        // leave one entry, and a block with no neighbour drops out of the front.
        HashSet<Vector3Int> hitPos = new HashSet<Vector3Int>();

        foreach (var pos in blocksHit)
        {
            Vector3Int newPos = ReturnHitPos(pos, out bool hit);

            if (hit)
            {
                BlockManager.Instance.GetBlock(newPos).GetComponentInChildren<BlockEffect>().BlockHit(lightningData.blockAnim, lightningData.blockEffect);
                BlockManager.Instance.GetBlock(newPos).GetComponentInChildren<BlockHealth>().TakeDamage(lightningData.damage);
                hitPos.Add(newPos);
            }
        }

        blocksHit.Clear();
        blocksHit = hitPos;

    }

    private void HitMultipleBlocks(int chainNumber)
    {
        HashSet<Vector3Int> hitPos = new HashSet<Vector3Int>();

        foreach (var pos in blocksHit)
        {
            HashSet<Vector3Int> currentHits = ReturnHitPos(pos, chainNumber);

            foreach (var newPos in currentHits)
            {
                BlockManager.Instance.GetBlock(newPos).GetComponentInChildren<BlockEffect>().BlockHit(lightningData.blockAnim, lightningData.blockEffect);
                BlockManager.Instance.GetBlock(newPos).GetComponentInChildren<BlockHealth>().TakeDamage(lightningData.damage);
                hitPos.Add(newPos);
                
            }
        }

        blocksHit.Clear();
        blocksHit = hitPos;

    }

    private Vector3Int ReturnHitPos(Vector3Int startPos, out bool hit)
    {

        List<Vector3Int> hits = new List<Vector3Int>();
        foreach (var pos in squarePos)
        {

            Vector3Int checkPos = startPos + pos;

            if (blockPositions.Value.Contains(checkPos))
            {
                if (BlockManager.Instance.GetBlock(checkPos).activeSelf == true) hits.Add(checkPos);
            }
        }

        int randomPos = Random.Range(0, hits.Count);

        // With no candidates, hit is false and the zero vector is returned; HitBlocks uses the
        // position only when hit is true.
        if(hits.Count == 0)
        {
            hit = false;
            return Vector3Int.zero;
        }

        hit =  true;
        return hits[randomPos];

    }

    private HashSet<Vector3Int> ReturnHitPos(Vector3Int startPos, int chainNumber)
    {

        List<Vector3Int> hits = new List<Vector3Int>();
        foreach (var pos in squarePos)
        {
            Vector3Int checkPos = new Vector3Int(startPos.x + pos.x, startPos.y + pos.y, startPos.z + pos.z);

            if (blockPositions.Value.Contains(checkPos))
            {
                if (BlockManager.Instance.GetBlock(checkPos).activeSelf == true) hits.Add(checkPos);
            }
        }

        HashSet<Vector3Int> selectedPositions = new HashSet<Vector3Int>();
        // Random picks happen only when there are more candidates than chainNumber, repeating
        // until that many distinct ones are chosen; otherwise every candidate is returned.
        // Example: chainNumber 2 with five neighbours gives two, with two neighbours gives both,
        // and with none gives an empty set.
        while(selectedPositions.Count < chainNumber && hits.Count > chainNumber)
        {
            int randomPos = Random.Range(0, hits.Count);
            selectedPositions.Add(hits[randomPos]);
        }

        if(selectedPositions.Count > 0) return selectedPositions;

        foreach (var pos in hits) selectedPositions.Add(pos);

        return selectedPositions;

    }

    private bool CheckIfLightningSplits()
    {
        // True when the step count about to run equals any entry in chainSplits.
        foreach(int chainPos in lightningData.chainSplits)
        {
            if(currentChainLength == chainPos) return true;
        }

        return false;
    }
}
