/*
 * Pointer handlers: leaving hides this object, and entering calls OnPanel on the linked
 * PanelActivate.
 */
using UnityEngine;

public class StayActivePanel : MonoBehaviour
{
    [SerializeField] GameObject panel;
    [SerializeField] PanelActivate panelActivate;
    public void ExitMouse()
    {
        gameObject.SetActive(false);
    }
    public void EnterMouse()
    {
        panelActivate.OnPanel();
    }
}
