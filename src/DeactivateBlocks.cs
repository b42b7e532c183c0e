/*
 * On Awake, asks the shared BlockManager to deactivate its blocks.
 */
using UnityEngine;

public class DeactivateBlocks : MonoBehaviour
{
        private void Awake() {
                BlockManager.Instance.DeActivateBlocks();
        }
}
