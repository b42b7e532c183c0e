/*
 * After each frame's movement, shows the Target object only while this object's x and y position
 * exactly matches an entry in targetPositions, and hides it otherwise.
 */
using UnityEngine;

public class TargetScript : MonoBehaviour
{
    [SerializeField] private HashVectors targetPositions;
    [SerializeField] private GameObject Target;

    private void LateUpdate() {
        if(targetPositions.Value.Contains((Vector2)transform.position))
        {
            Target.SetActive(true);
            Debug.Log("ran");
        }
        else
        {
            Target.SetActive(false);
        }
    }
}
