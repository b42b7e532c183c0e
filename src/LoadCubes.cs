/*
 * Spawns blocks on Awake and again each time the world's select event fires.
 */
using UnityEngine;

public class LoadCubes : MonoBehaviour
{
    [SerializeField] private CurrentWorld current;

    private void Awake()
    {
        current.onSelect += CubeLoad; // subs to event
        SpawnBlocks.instance.StartBlocks();
    }
    public void CubeLoad()
    {
        SpawnBlocks.instance.StartBlocks();
    }

    /// <summary>
    /// Drops the handler so the event stops calling a destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        // unsubs
        current.onSelect -= CubeLoad;
    }
}
