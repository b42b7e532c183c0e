/*
 * Bomb projectile: when it hits a live block, it shakes the camera and plays an explosion sound.
 * If the block's grid position is registered, it also starts chain lightning there, plays the
 * block's main effect, then disables itself and hides its visuals.
 */
using UnityEngine;

public class LightningBomb : BulletMove
{
    [SerializeField] private HashIntVector3D blockPositions;
    [SerializeField] private LightningScript lightningScript;
    [SerializeField] private GameObject bombSprite;
    [SerializeField] private AudioClip lightningExplodeSound;
    [SerializeField] private GameObject particleObject;

    protected override void DealDamage()
    {
        if(objToDamage == null) return;
        BlockHealth blockHealth = objToDamage.GetComponentInChildren<BlockHealth>();
        if (blockHealth.destroyed) return;

        Vector3Int pos = blockHealth.perfectPos;

        CameraShake.instance.Shake(weaponPrefData.shakeDuration, weaponPrefData.shakeMagnitude);
        SoundManager.instance.PlaySound(lightningExplodeSound);

        if (blockPositions.Value.Contains(pos))
        {
            lightningScript.StartLightning(pos);

            BlockManager.Instance.GetBlock(pos).GetComponentInChildren<BlockEffect>().FireEffect(weaponPrefData.mainAnim, weaponPrefData.mainTexture);

            // Disabling the component and hiding the sprite and the optional particles leaves the
            // bomb inert after one detonation.
            enabled = false;
            bombSprite.SetActive(false);
            if(particleObject != null)  particleObject.SetActive(false);

        }
    }
}
