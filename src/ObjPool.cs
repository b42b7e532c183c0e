using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "ObjPool", menuName = "Scriptable Objects/ObjPool")]
public class ObjPool : ScriptableObject
{
    public GameObject obj;
    public int number;
    private List<GameObject> ActivePool = new List<GameObject>();
    private List<GameObject> InActivePool = new List<GameObject>();
    private Dictionary<GameObject, Renderer> objToSprite = new Dictionary<GameObject, Renderer>();
    public void CreatePool(GameObject parent)
    {

        for (int i = 0; i < number; i++)
        {
            GameObject x = Instantiate(obj, new Vector3(0, -1000, 0), Quaternion.Euler(0, 45, 0));
            InActivePool.Add(x);
            x.transform.SetParent(parent.transform);
            objToSprite[x] = x.GetComponent<Renderer>();
        }
    }

    public GameObject CreateObj(Vector3 position, Texture spr)
    {

        if (InActivePool.Count == 0)
        {
            return null;
        }

        GameObject g = InActivePool[0];
        objToSprite[g].material.SetTexture("_MainTex", spr);

        g.transform.position = position;
        g.SetActive(true);
        ActivePool.Add(g);
        InActivePool.Remove(g);
        return g;

    }

    public List<GameObject> ReturnActiveLazers()
    {
        return ActivePool;
    }

    public void DisableActive()
    {
        if (ActivePool.Count == 0)
        {
            return;
        }

        for (int i = ActivePool.Count - 1; i >= 0; i--)
        {
            GameObject g = ActivePool[i];
            g.SetActive(false);
            InActivePool.Add(g);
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
        objToSprite.Clear();
        ActivePool.Clear();
        InActivePool.Clear();
    }



}
