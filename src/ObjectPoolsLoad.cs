/*
 * Builds every pool listed in the inspector once at Start and tears each one down in OnDestroy,
 * walking the five arrays in the same order both times.
 */
using UnityEngine;

public class ObjectPoolsLoad : MonoBehaviour
{
    [SerializeField] private ObjPool[] objPools;
    [SerializeField] private GameObjectPool[] gameObjectPools;
    [SerializeField] private BulletPool[] bulletPools;
    [SerializeField] private ParticlePool[] particlePools;
    [SerializeField] private ObjectPool[] objectPools;

    // Start is called before the first frame update
    void Start()
    {
        foreach (ObjPool pool in objPools)
        {
            // ObjPool is handed this GameObject, while the other four pool kinds are handed its
            // transform.
            pool.CreatePool(gameObject);
        }
        foreach (GameObjectPool pool in gameObjectPools)
        {
            pool.CreatePool(transform);
        }
        foreach (BulletPool pool in bulletPools)
        {
            pool.CreatePool(transform);
        }
        foreach (ParticlePool pool in particlePools)
        {
            pool.CreatePool(transform);
        }
        foreach (ObjectPool pool in objectPools)
        {
            pool.CreatePool(transform);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // The pooled objects go with this object: the pools forget them
    private void OnDestroy()
    {
        foreach (ObjPool pool in objPools)
        {
            pool.DestroyPool();
        }
        foreach (GameObjectPool pool in gameObjectPools)
        {
            pool.DestroyPool();
        }
        foreach (BulletPool pool in bulletPools)
        {
            pool.DestroyPool();
        }
        foreach (ParticlePool pool in particlePools)
        {
            pool.DestroyPool();
        }
        foreach (ObjectPool pool in objectPools)
        {
            // ObjectPool entries are reset with ResetPool instead of going through DestroyPool.
            pool.ResetPool();
        }
    }
}
