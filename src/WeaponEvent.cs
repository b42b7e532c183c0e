/*
 * Asset-held callback passing a NewWeapon to its subscribers when raised.
 */
using System;
using UnityEngine;


[CreateAssetMenu(fileName = "WeaponEvent", menuName = "Scriptable Objects/WeaponEvent")]
public class WeaponEvent : ScriptableObject
{
    public Action<NewWeapon> Value;
}
