/*
 * Shared asset mapping integer grid positions to their block objects.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "PosToBlock", menuName = "Scriptable Objects/PosToBlock")]
public class PosToBlock : ScriptableObject
{
    public Dictionary<Vector3Int, GameObject> Value = new Dictionary<Vector3Int, GameObject>();

}
