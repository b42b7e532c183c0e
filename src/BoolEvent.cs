/*
 * Asset-held bool callback shared between objects that subscribe and raise it.
 */
using System;
using UnityEngine;


[CreateAssetMenu(fileName = "BoolEvent", menuName = "Scriptable Objects/BoolEvent")]
public class BoolEvent : ScriptableObject
{
    public Action<bool> Value;
}
