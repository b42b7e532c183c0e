/*
 * Holds a single GameObject reference that other components can read or assign.
 */
using UnityEngine;

public class AssignChildObject : MonoBehaviour
{
    [SerializeField] public GameObject child;
}
