/*
 * Declares empty Start and Update callbacks, so attaching it adds no behaviour.
 */
using UnityEngine;

public class WorldPrestigePicker : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
