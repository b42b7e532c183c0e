/*
 * On load, asks the laser manager singleton to switch off its object pools.
 */
using UnityEngine;

public class PoolController : MonoBehaviour
{
    private void Awake()
    {
        LazerManager.Instance.DisablePools();
    }
}
