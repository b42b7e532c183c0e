/*
 * Stores an inspector-set integer index on a GameObject for other scripts to read.
 */
using UnityEngine;

public class PrefabHolder : MonoBehaviour
{
    [SerializeField] public int index;
}
