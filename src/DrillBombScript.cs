/*
 * Each Damage call hits the block at pos and the cells at its surrounding offsets with bomb
 * effects and damage. The object destroys itself once sinkDepth calls have been counted.
 */
using UnityEngine;

public class DrillBombScript : SniperScript
{
    [SerializeField] private AudioClip clip;
    protected override void Damage(Vector3Int pos)
    {

        // pos is indexed without a containment check, so it must already be a key of posToBlock.
        posToBlock.Value[pos].GetComponent<BlockEffect>().BombEffect(sniperData.mainAnim, sniperData.mainTexture, sniperData.blockAnim, sniperData.blockEffect);
        posToBlock.Value[pos].GetComponentInChildren<BlockHealth>().TakeDamage(sniperData.damage);
        SoundManager.instance.PlaySound(clip);
        // The first StartDamagePoints.Length offsets come from that table and the next
        // explodeRadius from FullDamagePoints, so damagePoint is always overwritten.
        for (int i = 0; i < sniperData.explodeRadius + sniperData.StartDamagePoints.Length; i++)
        {
            Vector3Int damagePoint = Vector3Int.zero;
            if (i < sniperData.StartDamagePoints.Length)
            {
                damagePoint = pos + sniperData.StartDamagePoints[i];
            }

            if (i >= sniperData.StartDamagePoints.Length)
            {
                damagePoint = pos + sniperData.FullDamagePoints[i - sniperData.StartDamagePoints.Length];
            }

            // Neighbour offsets can land on empty cells, so only positions listed in
            // blockPositions are looked up and damaged.
            if (blockPositions.Value.Contains(damagePoint))
            {
                BlockHealth blockHealth = posToBlock.Value[damagePoint].GetComponentInChildren<BlockHealth>();
                posToBlock.Value[damagePoint].GetComponent<BlockEffect>().BombEffect(sniperData.sideAnim, sniperData.sideTexture, sniperData.blockAnim, sniperData.blockEffect);
                blockHealth.TakeDamage(sniperData.damage);
            }
        }

        numBlocksHit++;
        if (numBlocksHit >= sniperData.sinkDepth)
        {
            Destroy(gameObject);
            return;
        }

    }

}
