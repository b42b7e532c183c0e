/*
 * Asset-held callback passing one Vector2 to its subscribers when raised.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "Vector2Event", menuName = "Scriptable Objects/Vector2Event")]
public class Vector2Event : ScriptableObject
{
    public Action<Vector2> Value;
}
