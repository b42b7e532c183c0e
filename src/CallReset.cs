/*
 * Click handler that starts the save reset coroutine at most once per component and stops an
 * optional ResetCheck routine.
 */
using UnityEngine;

public class CallReset : MonoBehaviour
{
    [SerializeField] ResetCheck resetCheck;

    bool reset = false;

    public void Clicked()
    {
        if (reset == true)
        {
            return;
        }

        reset = true;

        // The coroutine runs on this component, so it stops if this object is disabled or
        // destroyed before it ends.
        StartCoroutine(TransitionManagement.instance.ResetUpgrade());

        if (resetCheck != null)
        {
            resetCheck.StopRoutine();
        }
    }
}
