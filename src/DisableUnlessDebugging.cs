/*
 * On Awake, deactivates its own game object unless the shared debugging flag is true.
 */
using UnityEngine;

public class DisableUnlessDebugging : MonoBehaviour
{
    [SerializeField] private BoolHolder debuggingUpgrades;

    private void Awake()
    {
        if (!debuggingUpgrades.Value)
        {
            gameObject.SetActive(false);
        }
    }
}
