/*
 * Pool of prefab copies that sets a texture on each copy as it is handed out. CreatePool must run
 * before CreateObj: it instantiates the copies, parents them and caches each root Renderer. The
 * other methods move copies between the two lists, which live on the asset and are shared by
 * everything that references it.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "ObjPool", menuName = "Scriptable Objects/ObjPool")]
public class ObjPool : ScriptableObject
{
    public GameObject obj;
    public int number;
    private List<GameObject> ActivePool = new List<GameObject>();
    private List<GameObject> InActivePool = new List<GameObject>();
    private Dictionary<GameObject, Renderer> objToRenderer = new Dictionary<GameObject, Renderer>();
    public void CreatePool(GameObject parent)
    {

        for (int i = 0; i < number; i++)
        {
            // Copies start 1000 units below the origin, turned 45 degrees about Y, and are
            // parented after creation.
            GameObject newObj = Instantiate(obj, new Vector3(0, -1000, 0), Quaternion.Euler(0, 45, 0));
            InActivePool.Add(newObj);
            newObj.transform.SetParent(parent.transform);
            // The Renderer is read from the root object only, not from its children.
            objToRenderer[newObj] = newObj.GetComponent<Renderer>();
        }
    }

    public GameObject CreateObj(Vector3 position, Texture spr)
    {

        if (InActivePool.Count == 0)
        {
            return null;
        }

        GameObject first = InActivePool[0];
        // The texture goes into the material's _MainTex slot before the copy is shown.
        objToRenderer[first].material.SetTexture("_MainTex", spr);

        first.transform.position = position;
        first.SetActive(true);
        ActivePool.Add(first);
        InActivePool.Remove(first);
        return first;

    }

    public List<GameObject> ReturnActiveLazers()
    {
        // Returns the live active list, not a copy, so any change the caller makes changes the
        // pool.
        return ActivePool;
    }

    public void DisableActive()
    {
        if (ActivePool.Count == 0)
        {
            return;
        }

        // Walking backwards keeps RemoveAt from skipping entries.
        for (int i = ActivePool.Count - 1; i >= 0; i--)
        {
            GameObject activeObj = ActivePool[i];
            activeObj.SetActive(false);
            InActivePool.Add(activeObj);
            ActivePool.RemoveAt(i);

        }
    }

    public void DestroyObj(GameObject obj)
    {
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
        objToRenderer.Clear();
        ActivePool.Clear();
        InActivePool.Clear();
    }



}
