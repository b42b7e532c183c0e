/*
 * Asset-held callback passing a Price to its subscribers when raised.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "PriceEvent", menuName = "Scriptable Objects/PriceEvent")]
public class PriceEvent : ScriptableObject
{
    public Action<Price> Value;
}
