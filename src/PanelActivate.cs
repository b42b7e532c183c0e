/*
 * Shows a panel while its button is hovered and hides it after a delay unless the pointer reaches
 * the panel first. ExitButton starts the delayed close, OnPanel marks the panel as entered so the
 * close is skipped, and Enterbutton cancels any pending close.
 */
using System.Collections;
using UnityEngine;

public class PanelActivate : MonoBehaviour
{
    [SerializeField] private GameObject panel;
    [SerializeField] private float timer;
    private bool onPanel;

    private Coroutine coroutine;

    public void Enterbutton()
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
            onPanel = false;
        }

        panel.SetActive(true);
    }

    public void ExitButton()
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }

        coroutine = StartCoroutine(Delay());
    }

    public void OnPanel()
    {
        onPanel = true;
    }

    private IEnumerator Delay()
    {
        yield return new WaitForSeconds(timer);
        if (!onPanel)
        {
            panel.SetActive(false);
        }

        // Cleared after each delay, so after a skipped close the panel stays open until ExitButton
        // runs again.
        onPanel = false;
    }
}
