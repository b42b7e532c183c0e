using System.Collections;
using UnityEngine;

// the burst of particles where a block breaks: the world's block particles, and the ore's when it held one
public class ParticleBurst : MonoBehaviour
{
    public static ParticleBurst instance;

    [SerializeField] private ParticlePool blockParticles;
    [SerializeField] private ParticlePool oreParticles;
    [SerializeField] private CurrentWorld currentWorld;
    [SerializeField] private float burstTime; // seconds a burst plays before it goes back to its pool

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void StartParticles(Vector3Int position, FloatHolder ore)
    {
        Burst(blockParticles, position, currentWorld.ReturnWorld().particles);
        if (ore != null)
        {
            Burst(oreParticles, position, ore.oreTex);
        }
    }

    private void Burst(ParticlePool pool, Vector3 position, Texture texture)
    {
        GameObject particles = pool.CreateObj(position, texture);
        if (particles == null)
        {
            return;
        }
        StartCoroutine(EndBurst(pool, particles));
    }

    private IEnumerator EndBurst(ParticlePool pool, GameObject particles)
    {
        yield return new WaitForSeconds(burstTime);
        pool.DestroyObj(particles);
    }
}
