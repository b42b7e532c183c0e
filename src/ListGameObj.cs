/*
 * Asset holding a list of GameObject references shared through the asset.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "ListGameObj", menuName = "Scriptable Objects/ListGameObj")]
public class ListGameObj : ScriptableObject
{
    public List<GameObject>Value = new List<GameObject>();
}
