/*
 * On Awake, asks the shared LazerManager to disable its pools.
 */
using UnityEngine;

public class DeactivateAllLazers : MonoBehaviour
{
        private void Awake() {
                LazerManager.Instance.DisablePools();
        }
}
