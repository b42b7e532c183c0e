/*
 * Click handler that activates or deactivates one object, with the direction fixed by the enable
 * flag.
 */
using UnityEngine;

public class EnableDisableObject : MonoBehaviour
{
    [SerializeField] GameObject obj;

    [SerializeField] bool enable;

    public void Clicked()
    {
        // Each branch acts only when the object is in the opposite state, so repeated clicks
        // change nothing.
        if (enable == true && obj.activeSelf == false)
        {
            obj.SetActive(true);
            return;
        }

        if (enable == false && obj.activeSelf == true)
        {
            obj.SetActive(false);
            return;
        }
    }
}
