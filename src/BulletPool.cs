/*
 * A pool asset for reusable objects. CreatePool must run first: it instantiates number copies of
 * obj under a parent, parks them off-scene and deactivates them. CreateObj and DestroyObj then
 * move objects between the inactive and active lists. For bullet pools, each copy's BulletSwitcher
 * is cached so that every spawn can call Switch. If the inactive list is empty, CreateObj logs a
 * message and returns null.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "BulletPool", menuName = "Scriptable Objects/BulletPool")]
public class BulletPool : ScriptableObject
{
    private List<GameObject> ActivePool = new List<GameObject>();
    private List<GameObject> InActivePool = new List<GameObject>();

    private Dictionary<GameObject, BulletSwitcher> activeSwitcher = new Dictionary<GameObject, BulletSwitcher>();

    public bool isBullet;

    public GameObject obj;

    public int number;

    public void CreatePool(Transform parent)
    {
        for (int i = 0; i < number;  i++)
        {
            GameObject createdObj = Instantiate(obj, new Vector3(0f, -1000f, 0f), Quaternion.Euler(0f, 45f, 0f), parent);
            if(isBullet)
            {
                activeSwitcher[createdObj] = createdObj.GetComponent<BulletSwitcher>();
            }
            createdObj.SetActive(false);
            InActivePool.Add(createdObj);
        }
    }

    public GameObject CreateObj(Vector3 position)
    {
        if(InActivePool.Count == 0)
        {
            Debug.Log("nothing in inactive pool");
            return null;
        }
        // The first inactive object is reused. It is positioned before activation, so it appears
        // at the new spot.
        GameObject createdObj = InActivePool[0];
        createdObj.transform.position = position;
        createdObj.SetActive(true);
        if (isBullet)
        {
            activeSwitcher[createdObj].Switch();
        }
        ActivePool.Add(createdObj);
        InActivePool.Remove(createdObj);

        return createdObj;
    }

    public void DestroyObj(GameObject obj)
    {
        // Objects not currently handed out by this pool are ignored, so returning an object twice
        // cannot add it to the inactive list twice.
        if(!ActivePool.Contains(obj))
        {
            return;
        }
        obj.SetActive(false);
        InActivePool.Add(obj);
        ActivePool.Remove(obj);
        obj.transform.position = new Vector3(0f, 1000f,0f);
    }

    public void DestroyPool()
    {
        ActivePool.Clear();
        InActivePool.Clear();
    }

    public void DisablePool()
    {
        if(ActivePool.Count == 0)
        {
            return;
        }
        // The loop runs from the end so that RemoveAt never shifts an index that has not been
        // visited yet.
        for(int i = ActivePool.Count - 1; i >= 0; i--)
        {
            GameObject weapon = ActivePool[i];
            weapon.SetActive(false);
            InActivePool.Add(weapon);
            ActivePool.RemoveAt(i);
        }
    }
}
