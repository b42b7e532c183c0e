/*
 * Asset-held callback passing a FloatHolder and a bool to its subscribers.
 */
using System;
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "OreGainEvent", menuName = "Scriptable Objects/OreGainEvent")]
public class OreGainEvent : ScriptableObject
{
    public Action<FloatHolder, bool> Value;
}
