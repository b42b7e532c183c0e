/*
 * Asset holding two boolean flags for any object that references it.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "BoolHolder", menuName = "Scriptable Objects/BoolHolder")]
public class BoolHolder : ScriptableObject
{
    public bool Value;
    public bool secondBool;
}
