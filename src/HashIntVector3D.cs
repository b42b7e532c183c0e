/*
 * Asset holding a runtime set of 3D integer positions; SupportOrbs references one as
 * blockPositions.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "HashIntVector3D", menuName = "Scriptable Objects/HashIntVector3D")]
public class HashIntVector3D : ScriptableObject
{
    public HashSet<Vector3Int> Value = new HashSet<Vector3Int>();
}
