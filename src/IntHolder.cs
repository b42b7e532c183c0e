/*
 * Asset holding a single integer for any object that references it.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "IntHolder", menuName = "Scriptable Objects/IntHolder")]
public class IntHolder : ScriptableObject
{
    public int Value;
}
