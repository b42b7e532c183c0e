/*
 * Publishes this GameObject into the shared GameObjectParent holder while it exists and sets it
 * back to null when destroyed.
 */
using UnityEngine;

public class LineParent : MonoBehaviour
{
        [SerializeField] private GameObjectParent parent;
        private void Awake() {
                parent.Value = gameObject;
        }
        private void OnDestroy() {
                parent.Value = null;        
        }
}
