/*
 * Holds Inspector references to float holders and ore value scripts, with no behaviour of its own.
 */
using UnityEngine;

public class EnableCraftFloats : MonoBehaviour
{
    [SerializeField] FloatHolder[] holders; 
    [SerializeField] OreValueScript[] valueScripts; 

}
