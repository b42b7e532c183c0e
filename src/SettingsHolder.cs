/*
 * Asset holding a single float setting that several objects can share.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SettingsHolder", menuName = "Scriptable Objects/SettingsHolder")]
public class SettingsHolder : ScriptableObject
{
    public float Value;
}
