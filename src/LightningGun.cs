/*
 * Lightning orb projectile: when it hits a live block at a registered grid position, it starts
 * chain lightning there, hides the orb, stops its rigidbody, plays the block's main effect and
 * disables this component.
 */
using UnityEngine;

public class LightningGun : BulletMove
{
    [SerializeField] private HashIntVector3D blockPositions;
    [SerializeField] private LightningScript lightningScript;
    [SerializeField] private GameObject orbSprite;

    protected override void DealDamage()
    {
        Debug.Log("called");
        if (objToDamage == null) return;
       

        BlockHealth blockHealth = objToDamage.GetComponentInChildren<BlockHealth>();
        if (blockHealth.destroyed) return;
        Vector3Int pos = blockHealth.perfectPos;


        // If the position is not registered, the orb stays active and keeps moving.
        if (blockPositions.Value.Contains(pos))
        {
            Debug.Log("called");
            lightningScript.StartLightning(pos);
            orbSprite.SetActive(false);
            rb.linearVelocity = Vector3.zero;
            BlockManager.Instance.GetBlock(pos).GetComponentInChildren<BlockEffect>().FireEffect(weaponPrefData.mainAnim, weaponPrefData.mainTexture);

            enabled = false;
        }
    }
}
