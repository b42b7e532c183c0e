/*
 * Component whose Start and Update have empty bodies.
 */
using UnityEngine;

public class DLCAssigner : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}
