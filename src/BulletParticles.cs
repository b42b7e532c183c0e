/*
 * Spawns hit particles half a unit above an object a bullet touched, but only if that object's
 * layer is in damageLayer.
 */
using UnityEngine;

public class BulletParticles : MonoBehaviour
{
    [SerializeField] private ParticlePool hitParticles;
    [SerializeField] private LayerMask damageLayer;
    [SerializeField] private CurrentWorld world;


    public void SpawnParticles(GameObject other)
    {
        // Tests the object's layer bit against the mask, so layer 3 checks the bit with value 8.
        if ((damageLayer.value & (1 << other.layer)) == 0)
        {
            return;
        }
        other.GetComponentInParent<BlockEffect>();
        hitParticles.CreateObj(new Vector3(other.transform.position.x, other.transform.position.y + 0.5f, other.transform.position.z), world.ReturnWorld().particles);
    }
}
