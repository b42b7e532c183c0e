/*
 * Drives the popup parent from two events: position values move it, and bool values show or hide
 * it. The handlers attach in Awake and detach in OnDestroy.
 */
using UnityEngine;

public class PopManager : MonoBehaviour
{
    [SerializeField] private Vector2Event position;
    [SerializeField] private BoolEvent popActive;
    [SerializeField] private GameObject popParent;
    void Awake()
    {
        position.Value += SetPos;
        popActive.Value += ActivatePop;
    }

    void SetPos(Vector2 pos)
    {
        popParent.transform.position = pos;
    }
    void ActivatePop(bool isActive)
    {
        popParent.SetActive(isActive);
    }
    private void OnDestroy()
    {
        position.Value -= SetPos;
        popActive.Value -= ActivatePop;
    }
}
