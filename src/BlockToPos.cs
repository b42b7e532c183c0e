/*
 * Asset holding a runtime map from block game objects to Vector3 positions, which Unity does not
 * serialize.
 */
using System.Collections.Generic;
using TowerModuleGame;
using UnityEngine;
[CreateAssetMenu(fileName = "BlockToPos", menuName = "Scriptable Objects/BlockToPos")]
public class BlockToPos : ScriptableObject
{
    public Dictionary<GameObject, Vector3> Value = new Dictionary<GameObject, Vector3>();
}
