/*
 * Reactivates every listed object whenever this component or its object is disabled.
 */
using UnityEngine;

public class EnableObjectsSectionSwitch : MonoBehaviour
{
    [SerializeField] GameObject[] objectsToEnable;

    private void OnDisable()
    {
        foreach (var obj in objectsToEnable)
        {
            obj.SetActive(true);
        }
    }
}
