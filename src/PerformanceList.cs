/*
 * Shared set of integer grid positions, with duplicates ignored by the HashSet, filled one at a
 * time and cleared together.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "PerformanceList", menuName = "Scriptable Objects/PerformanceList")]
public class PerformanceList : ScriptableObject
{
    public HashSet<Vector3Int> positions = new HashSet<Vector3Int>();

    public void AddPosition(Vector3Int position)
    {
        positions.Add(new Vector3Int(position.x, position.y, position.z));
    }

    public void ClearPositions()
    {
        positions.Clear();
    }
}
