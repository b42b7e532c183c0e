/*
 * Shows a reset panel for resetTimer seconds when reset is clicked, then hides it. Only one timing
 * coroutine is kept, so a new click restarts the countdown.
 */
using System.Collections;
using UnityEngine;

public class ResetCheck : MonoBehaviour
{
    [SerializeField] private GameObject resetPanel;
    [SerializeField] private float resetTimer;

    private Coroutine resetRoutine;

    /// <summary>
    /// Stops any routine left over from before the object was disabled.
    /// </summary>
    private void OnEnable()
    {
        if(resetRoutine != null)
        StopCoroutine(resetRoutine);
    }

    public void ResetClicked()
    {
        if(resetRoutine != null)
        {
            StopCoroutine(resetRoutine);
        }
        // The earlier routine is stopped first, so it cannot hide the panel partway through the
        // new countdown.
        resetRoutine = StartCoroutine(ResetRoutine());
    }

    IEnumerator ResetRoutine()
    {
        resetPanel.SetActive(true);
        yield return new WaitForSeconds(resetTimer);
        resetPanel.SetActive(false);
       

    }

    /// <summary>
    /// Cancels the countdown but leaves the panel in its current visible state.
    /// </summary>
    public void StopRoutine()
    {
        if(resetRoutine != null)
        {
            StopCoroutine(resetRoutine);
        }
    }
}
