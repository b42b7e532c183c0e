/*
 * Pools particle effect instances on a shared asset, caching each one's ParticleSystem and
 * renderer so reuse needs no component lookups. An instance leaves InActivePool through one of two
 * CreateObj overloads, tinted by color or textured, and comes back through DestroyObj or
 * DisablePool. DestroyPool drops all bookkeeping without destroying objects, so CreatePool must
 * run again afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "ParticlePool", menuName = "Scriptable Objects/ParticlePool")]
public class ParticlePool : ScriptableObject
{
    public GameObject obj;
    private List<GameObject> ActivePool = new List<GameObject>();
    private List<GameObject> InActivePool = new List<GameObject>();
    private Dictionary<GameObject, ParticleSystem> objToParticleSystem = new Dictionary<GameObject, ParticleSystem>();
    private Dictionary<GameObject, ParticleSystemRenderer> objToRenderer = new Dictionary<GameObject, ParticleSystemRenderer>();

    public int number;
    public void CreatePool(Transform parent)
    {
        for (int i = 0; i < number; i++)
        {
            // Copies are parked 1000 units down with a 45 degree turn about Y.
            GameObject newObj = Object.Instantiate(obj, new Vector3(0, -1000, 0), Quaternion.Euler(0, 45, 0), parent);
            InActivePool.Add(newObj);
            objToParticleSystem[newObj] = newObj.GetComponent<ParticleSystem>();
            objToRenderer[newObj] = newObj.GetComponent<ParticleSystemRenderer>();
        }
    }

    public GameObject CreateObj(Vector3 position, Color color)
    {
        // Returns null when no instance is free; the pool never grows.
        if (InActivePool.Count == 0)
        {
            return null;
        }
        GameObject first = InActivePool[0];
        // The module is a handle onto the system, so assigning its color below changes the live
        // effect; the gradient goes from white to the given color at full alpha throughout.
        var colorOverLifetime = objToParticleSystem[first].colorOverLifetime;
    
        var gradient = new Gradient();
        gradient.SetKeys(new GradientColorKey[] 
            { new GradientColorKey(Color.white, 0.0f), new GradientColorKey(color, 1.0f) },
              new GradientAlphaKey[] { new GradientAlphaKey(1.0f, 0.0f), new GradientAlphaKey(1.0f, 1.0f) });
    
        colorOverLifetime.color = gradient;
        
        first.transform.position = position;
        first.SetActive(true);
        objToParticleSystem[first].Play();         
        ActivePool.Add(first);
        InActivePool.Remove(first);
        return first;
    }
    public GameObject CreateObj(Vector3 position, Texture texture)
    {
        if (InActivePool.Count == 0)
        {
            return null;
        }
        GameObject first = InActivePool[0];
        
        first.transform.position = position;
        first.SetActive(true);
        // Reading material gives this renderer its own material instance, so texturing one effect
        // leaves the others and the shared material unchanged.
        objToRenderer[first].material.SetTexture("_MainTex", texture);
        objToParticleSystem[first].Play();         
        ActivePool.Add(first);
        InActivePool.Remove(first);
        return first;
        
    }



    public void DestroyObj(GameObject obj)
    {
        // Objects not currently active are ignored, so a second return of the same object does
        // nothing.
        if (!ActivePool.Contains(obj))
        {
            return;
        }
        obj.SetActive(false);
        InActivePool.Add(obj);
        ActivePool.Remove(obj);
    }

    public void DestroyPool()
    {
        objToParticleSystem.Clear();
        objToRenderer.Clear();
        ActivePool.Clear();
        InActivePool.Clear();
    }
    public void DisablePool()
    {
        if (ActivePool.Count == 0)
        {
            return;
        }
        // Walks backward so RemoveAt does not shift items still to be visited.
        for (int i = ActivePool.Count - 1; i >= 0; i--)
        {
            GameObject obj = ActivePool[i];
            obj.SetActive(false);
            InActivePool.Add(obj);
            ActivePool.RemoveAt(i);
        }
    }
}
