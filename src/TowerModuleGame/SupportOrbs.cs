/*
 * Orb projectile whose impact plays fire effects on blocks within fireRadius and starts support
 * effects. DealDamage overrides the BulletMove hook: it finds colliders on damageLayer and looks
 * up each block by grid position in posToBlock. It then shakes the camera, plays the sound and
 * destroys the orb.
 */
using UnityEngine;

namespace TowerModuleGame
{
    public class SupportOrbs : BulletMove
    {
        [SerializeField] private SupportBlockData supportBlockData;
        [SerializeField] private HashIntVector3D blockPositions;
        [SerializeField] private AudioClip orbCollideSound;
        [SerializeField] private PosToBlock posToBlock;

        protected override void DealDamage()
        {
            var colliders = Physics.OverlapSphere(transform.position, weaponPrefData.fireRadius, damageLayer);

            // With nothing in range or no target, the orb is destroyed without any effect.
            if (colliders.Length == 0 || objToDamage == null)
            {
                Destroy(gameObject);
                return;
            }

            var blockHealth = objToDamage.GetComponentInChildren<BlockHealth>();

            var hitBlcokPos = blockHealth.perfectPos;

            // A target that is already destroyed ends the call before any effect plays.
            if (blockHealth.destroyed)
            {
                return;
            }

            foreach (var collider in colliders)
            {
                // Each collider must carry BlockHealth, and its perfectPos must be a key in
                // posToBlock, or these lookups throw.
                var pos = collider.GetComponent<BlockHealth>().perfectPos;
                var supportBlockScript = posToBlock.Value[pos].GetComponent<SupportBlockScript>();
                var effect = posToBlock.Value[pos].GetComponent<BlockEffect>();

                // The struck block gets the main animation and texture, and neighbours get the
                // side ones.
                if (pos == hitBlcokPos)
                {
                    effect.FireEffect(weaponPrefData.mainAnim,weaponPrefData.mainTexture);
                }

                if (pos != hitBlcokPos)
                {
                 effect.FireEffect(weaponPrefData.sideAnim,weaponPrefData.sideTexture);
                }

                if (supportBlockScript != null)
                {
                    supportBlockScript.StartEffect(supportBlockData);
                }
            }

            CameraShake.instance.Shake(weaponPrefData.shakeDuration, weaponPrefData.shakeMagnitude);
            SoundManager.instance.PlaySound(orbCollideSound);
            Destroy(gameObject);
        }
    }
}
