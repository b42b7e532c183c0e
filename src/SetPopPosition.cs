/*
 * Shows a popup at an upgrade's screen position and then triggers a shake event.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SetPopPosition : MonoBehaviour
{
    [SerializeField] VectorDouble popPosition;
    [SerializeField] float offset;
    [SerializeField] Transform PopUp;
    [SerializeField] Transform downPos;
    [SerializeField] Camera cam;
    [SerializeField] public UnityEvent shake;
    private void Awake()
    {
    }
    private void SetPosition(Vector2 upgradePos, Vector2 outterPos)
    {
        // Converts the world position to screen space. The popup keeps its current offset from
        // downPos, added to that screen point, before it is shown.
        Vector2 popUpPos = cam.WorldToScreenPoint(upgradePos);

        Vector2 currentPosToDown = PopUp.transform.position - downPos.transform.position;

        PopUp.transform.position = popUpPos + currentPosToDown;

        PopUp.gameObject.SetActive(true);

        shake.Invoke();
    }
    private void OnDestroy()
    {
        popPosition.Value -= SetPosition;
    }
}
