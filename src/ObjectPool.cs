/*
 * Pools instances of one prefab carrying a SingleBomb, kept on a shared asset so all users draw
 * from the same pool. CreatePool fills it, CreateObject moves an instance to active and places it,
 * DestroyObject returns it, and ResetPool forgets every instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class ObjectSpawner
{
    public GameObject obj;
    public float number;
}

[System.Serializable]
public class ObjToSprite
{
    public GameObject obj;
    public SpriteRenderer spriteRenderer;
    public ObjToSprite(GameObject obj, SpriteRenderer spriteRenderer)
    {
        this.obj = obj;
        this.spriteRenderer = spriteRenderer;
    }
}



[CreateAssetMenu(fileName = "ObjectPool", menuName = "Scriptable Objects/ObjectPool")]
public class ObjectPool : ScriptableObject
{
    private Dictionary<GameObject, SingleBomb> inactive = new Dictionary<GameObject, SingleBomb>();
    private Dictionary<GameObject, SingleBomb> active = new Dictionary<GameObject, SingleBomb>();
    public GameObject poolObj;
    public float poolLength;

    public void CreatePool(Transform parent)
    {
        if(poolObj == null)
        {
            return;
        }
        // poolLength is a float, so 2.5 creates three instances (i = 0, 1, 2); copies start far
        // below the scene.
        for (int i = 0; i < poolLength; i++)
        {
            GameObject newObj = Instantiate(poolObj, new Vector3(0, -10000, 0), poolObj.transform.rotation, parent);
            inactive[newObj] = newObj.GetComponent<SingleBomb>();
        }
    }
    
    public SingleBomb CreateObject(Vector3 position, float scale)
    {
        // Returns null when every instance is out; the pool never grows.
        if (inactive.Count <= 0)
        {
            Debug.Log("max pool reached");
            return null;
        }
        GameObject first = inactive.Keys.First();
        SingleBomb newScript = inactive[first];
        inactive.Remove(first);
        active[first] = newScript;
        first.transform.position = position;
        // Scale multiplies the current scale: the first use scales the prefab's own scale, later
        // uses scale Vector3.one because DestroyObject resets it.
        first.transform.localScale = first.transform.localScale * scale;
        first.SetActive(true);
        return newScript;
    }

    public void DestroyObject(GameObject remove, SingleBomb script)
    {
        if(active.Count <= 0)
        {
            return;
        }
        remove.SetActive(false);
        active.Remove(remove);
        inactive[remove] = script;
        remove.transform.localScale = Vector3.one;
    }
    public void ResetPool()
    {
        // Only the bookkeeping is cleared; instances stay in the scene, and CreatePool must run
        // again before CreateObject can succeed.
        active.Clear();
        inactive.Clear();
    }
}
