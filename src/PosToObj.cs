/*
 * Shared asset mapping exact Vector2 positions to scene objects.
 */
using UnityEngine;
using System.Collections.Generic;
[CreateAssetMenu(fileName = "PosToObj", menuName = "Scriptable Objects/PosToObj")]
public class PosToObj : ScriptableObject
{
    public Dictionary<Vector2, GameObject> Value = new Dictionary<Vector2, GameObject>();

}
