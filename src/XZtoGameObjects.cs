/*
 * Keeps a two-way map between grid cells and scene objects, plus a set of each, so lookups work in
 * both directions. Add, Remove and ClearAll update all four collections together.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
[CreateAssetMenu(fileName = "XZtoGameOBjects", menuName = "Scriptable Objects/XZtoGameOBjects")]
public class XZtoGameOBjects : ScriptableObject
{
    public HashSet<Vector2Int> positions = new HashSet<Vector2Int>();
    public HashSet<GameObject> gameObjects = new HashSet<GameObject>();
    public Dictionary<Vector2Int, GameObject> Value = new Dictionary<Vector2Int, GameObject>();
    public Dictionary<GameObject, Vector2Int> ValueReverse = new Dictionary<GameObject, Vector2Int>();
    public void Add(Vector2Int value, GameObject obj)
    {
        // A cell already holding another object drops that object from the reverse map and the
        // set: adding B at (1,2) over A leaves A unknown here.
        if (Value.TryGetValue(value, out GameObject old))
        {
            ValueReverse.Remove(old);
            gameObjects.Remove(old);
        }
        Value[value] = obj;
        ValueReverse[obj] = value;
        positions.Add(value);
        gameObjects.Add(obj);
    }
    public void Remove(GameObject obj)
    {
        // Membership is checked on gameObjects, so objects never added, or already removed, are
        // ignored.
        if (!gameObjects.Contains(obj))
        {
            return;
        }
        Vector2Int value = ValueReverse[obj];
        Value.Remove(value);
        ValueReverse.Remove(obj);
        positions.Remove(value);
        gameObjects.Remove(obj);
    }
    public void ClearAll()
    {
        Value.Clear();
        ValueReverse.Clear();
        positions.Clear();
        gameObjects.Clear();
    }

    /// <summary>
    /// Updates the cell maps and positions only; gameObjects keeps obj as it is, and currentPos
    /// must be obj's actual cell.
    /// </summary>
    public void ResetPosition(Vector2Int currentPos, Vector2Int newPos, GameObject obj)
    {
        Value.Remove(currentPos);
        Value[newPos] = obj;
        ValueReverse[obj] = newPos;
        positions.Remove(currentPos);
        positions.Add(newPos);
    }
}
