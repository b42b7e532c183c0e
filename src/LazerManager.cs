/*
 * Sends pooled objects back to their pools. While the lasers fire, a coroutine empties the lasers'
 * hit-particle pools every particleTime seconds. Stopping the lasers ends that coroutine and
 * empties the beam and particle pools at once. DisablePools does the same, then empties the
 * bullet, object and other particle pools too.
 */
using System.Collections;
using UnityEngine;

public class LazerManager : MonoBehaviour
{
    public static LazerManager Instance;

    [Tooltip("The pools of laser beam pieces the lasers draw")]
    [SerializeField] private ObjPool[] lazerPools;
    [Tooltip("The pools of the particles where the lasers hit")]
    [SerializeField] private ParticlePool[] lazerParticles;
    [Tooltip("How long a laser's particle plays before it goes back to its pool")]
    [SerializeField] private float particleTime;
    [SerializeField] private BulletPool[] bulletPools;
    [SerializeField] private GameObjectPool[] gameObjectPools;
    [SerializeField] private ParticlePool[] particlePools;

    private Coroutine lazerRoutine;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>The lasers fire: while they do, the particles they leave go back to their pools so that they never run out</summary>
    public void StartLazers()
    {
        // Only one return coroutine runs, so a second call while the lasers fire does nothing.
        if (lazerRoutine != null)
        {
            return;
        }
        lazerRoutine = StartCoroutine(ReturnParticles());
    }

    private IEnumerator ReturnParticles()
    {
        while (true)
        {
            // Each sweep disables every particle in the pools whatever its age, so a particle made
            // just before a sweep plays for less than particleTime.
            yield return new WaitForSeconds(particleTime);
            foreach (ParticlePool pool in lazerParticles)
            {
                pool.DisablePool();
            }
        }
    }

    /// <summary>The lasers stop: their beams and particles go back to their pools</summary>
    public void StopLazers()
    {
        if (lazerRoutine != null)
        {
            StopCoroutine(lazerRoutine);
            // The handle is cleared so that the next StartLazers can start a fresh routine.
            lazerRoutine = null;
        }
        foreach (ObjPool pool in lazerPools)
        {
            pool.DisableActive();
        }
        foreach (ParticlePool pool in lazerParticles)
        {
            pool.DisablePool();
        }
    }

    /// <summary>Every pooled object goes back to its pool</summary>
    public void DisablePools()
    {
        // Laser pools are emptied through StopLazers so that its coroutine is stopped as well.
        StopLazers();
        foreach (BulletPool pool in bulletPools)
        {
            pool.DisablePool();
        }
        foreach (GameObjectPool pool in gameObjectPools)
        {
            pool.DisablePool();
        }
        foreach (ParticlePool pool in particlePools)
        {
            pool.DisablePool();
        }
    }
}
