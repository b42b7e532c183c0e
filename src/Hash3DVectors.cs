/*
 * Asset holding a runtime set of Vector3 positions; Unity does not serialize the set.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "Hash3DVectors", menuName = "Scriptable Objects/Hash3DVectors")]
public class Hash3DVectors : ScriptableObject
{
    public HashSet<Vector3> Value = new HashSet<Vector3>();
}
