/*
 * Asset-held callback passing two Vector2 values to its subscribers.
 */
using UnityEngine;
using System;

[CreateAssetMenu(fileName = "VectorDouble", menuName = "Scriptable Objects/VectorDouble")]
public class VectorDouble : ScriptableObject
{
    public Action<Vector2,Vector2> Value;
}
