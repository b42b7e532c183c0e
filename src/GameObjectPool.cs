/*
 * Keeps a fixed set of prefab copies and hands them out instead of instantiating them at runtime.
 * CreatePool must run first: it fills the inactive list and caches each copy's child MeshRenderer
 * and Animator. CreateObj moves a copy to the active list, and DestroyObj or DisablePool move it
 * back. Both lists live on the asset, so every component referencing the same asset shares one
 * pool.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "GameObjectPool", menuName = "Scriptable Objects/GameObjectPool")]
public class GameObjectPool : ScriptableObject
{

    public GameObject obj;
    public int number;
    private List<GameObject> ActivePool = new List<GameObject>();
    private List<GameObject> InActivePool = new List<GameObject>();
    public Dictionary<GameObject, MeshRenderer> objToRenderer = new Dictionary<GameObject, MeshRenderer>();
    public Dictionary<GameObject, Animator> objToAnimator = new Dictionary<GameObject, Animator>();

    public void CreatePool(Transform parent)
    {

        for (int i = 0; i < number; i++)
        {
            // Copies spawn 1000 units below the origin, turned 45 degrees about Y, under the given
            // parent.
            GameObject newObj = Instantiate(obj, new Vector3(0, -1000, 0), Quaternion.Euler(0, 45, 0), parent);
            objToRenderer.Add(newObj, newObj.GetComponentInChildren<MeshRenderer>());
            objToAnimator.Add(newObj,newObj.GetComponentInChildren<Animator>());
            newObj.SetActive(false);
            InActivePool.Add(newObj);
        }

    }

    public GameObject CreateObj(Vector3 position)
    {

        // Returns null once every copy is out, because the pool never grows, so callers must
        // handle null.
        if (InActivePool.Count == 0)
        {
            return null;
        }

        GameObject createdObj = InActivePool[0];
        createdObj.transform.position = position;

        createdObj.SetActive(true);
        ActivePool.Add(createdObj);
        InActivePool.Remove(createdObj);
        return createdObj;

    }

    public void DestroyObj(GameObject obj)
    {
        // Objects that are not currently out from this pool are ignored, so returning the same
        // object twice does nothing.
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
        // Only forgets the copies; the instantiated objects are not destroyed here.
        ActivePool.Clear();
        InActivePool.Clear();
        objToRenderer.Clear();
        objToAnimator.Clear();
    }

    public void DisablePool()
    {
        if (ActivePool.Count == 0)
        {
            return;
        }

        // Walks backwards so RemoveAt never shifts an entry that has not been visited yet.
        for (int i = ActivePool.Count - 1; i >= 0; i--)
        {

            GameObject activeObj = ActivePool[i];
            activeObj.SetActive(false);
            InActivePool.Add(activeObj);
            ActivePool.RemoveAt(i);

        }
    }

}
