/*
 * Empty asset type with no fields, usable only as a reference.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "HashSetGameObject", menuName = "Scriptable Objects/HashSetGameObject")]
public class HashSetGameObject : ScriptableObject
{
}
