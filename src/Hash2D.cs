/*
 * Asset holding a runtime set of 2D integer grid positions that Unity does not serialize.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "Hash2D", menuName = "Scriptable Objects/Hash2D")]
public class Hash2D : ScriptableObject
{
    public HashSet<Vector2Int> Value = new HashSet<Vector2Int>();
}
