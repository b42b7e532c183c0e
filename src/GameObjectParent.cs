/*
 * Asset holding one GameObject reference for any object that references it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GameObjectParent", menuName = "Scriptable Objects/GameObjectParent")]
public class GameObjectParent : ScriptableObject
{
    public GameObject Value;
}
