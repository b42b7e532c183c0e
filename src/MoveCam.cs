/*
 * Fits the camera to the cube: the pivot height is picked in steps by cube length, and
 * orthographicSize is half the square's diagonal plus camOffSet, e.g. length 10 gives about 7.07 +
 * camOffSet.
 */
using UnityEngine;

public class MoveCam : MonoBehaviour
{
    [SerializeField] GameObject pivot;
    [SerializeField] Camera mainCam;
    [SerializeField] IntHolder cubeLength;
    [SerializeField] float camOffSet;
    [SerializeField] float multiplier;
    [SerializeField] float[] threshold;
    [SerializeField] float[] height;
    public void AdjustCam()
    {
        pivot.transform.position = new Vector3(pivot.transform.position.x, CurrentHeight(), pivot.transform.position.z);
        mainCam.orthographicSize = Mathf.Sqrt(2 * Mathf.Pow(cubeLength.Value, 2)) / 2 + camOffSet;

    }
    /// <summary>
    /// Uses the first threshold the length does not exceed, else the last height; e.g. thresholds
    /// [5, 10] with length 7 pick height[1].
    /// </summary>
    public float CurrentHeight()
    {
        int index = height.Length - 1;
        for (int i = 0; i < threshold.Length; i++)
        {
            if (cubeLength.Value <= threshold[i])
            {
                index = i;
                break;
            }
        }
        return height[index];

    }
}
