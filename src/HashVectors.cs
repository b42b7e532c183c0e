/*
 * Asset holding a runtime set of Vector2 values that Unity does not serialize.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "HashVectors", menuName = "Scriptable Objects/HashVectors")]
public class HashVectors : ScriptableObject
{
    public HashSet<Vector2> Value = new HashSet<Vector2>();
}
