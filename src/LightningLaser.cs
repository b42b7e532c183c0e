/*
 * On Start, strikes the first block below with lightning: it plays the block's side effect, starts
 * a chain from that block, and stacks lightning effects from ten units above its own truncated
 * height down to the block.
 */
using UnityEngine;

public class LightningLaser : MonoBehaviour
{
    [SerializeField] LightningData lightningData;
    [SerializeField] GameObjectPool lightningPool;
    [SerializeField] private LightningScript lightningScript;
    [SerializeField] LayerMask blockLayer;
    private void Start()
    {
        if (!Physics.Raycast(transform.position, Vector3.down, out var hit, 200, blockLayer)) return;

        Vector3 startPos = new Vector3(hit.collider.transform.position.x, (int)transform.position.y + 10, hit.collider.transform.position.z);
        Vector3Int blockPos = hit.collider.GetComponent<BlockHealth>().perfectPos;

        BlockManager.Instance.GetBlock(blockPos).GetComponentInChildren<BlockEffect>().FireEffect(lightningData.sideAnim, lightningData.sideTexture);

        Vector3 currentPos = startPos;

        lightningScript.StartLightning(hit.collider.gameObject.GetComponentInChildren<BlockHealth>().perfectPos);

        // Example: an own y of 3.4 and a block at y 0 give effects at 13 down to 1, each raised by
        // 0.2; if the ray hits nothing, nothing happens.
        while(currentPos.y > hit.collider.transform.position.y)
        {
            GameObject effect = lightningPool.CreateObj(new Vector3(currentPos.x, currentPos.y + 0.2f, currentPos.z));
            effect.GetComponent<LightningEffectScript>().PLayLightningEffect(lightningData.mainTexture, lightningData.lightningAnim);
            currentPos = new Vector3(currentPos.x, currentPos.y - 1, currentPos.z);
        }
    }
}
