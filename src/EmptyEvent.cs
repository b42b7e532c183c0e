/*
 * Asset-held parameterless callback shared between objects that subscribe and raise it.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "EmptyEvent", menuName = "Scriptable Objects/EmptyEvent")]
public class EmptyEvent : ScriptableObject
{
    public Action Value;
}
