/*
 * Forwards pointer enter and exit on this UI object to two optional listeners each: a shared
 * EmptyEvent asset and a local UnityEvent, raised in that order. A missing asset, or one with no
 * subscribers, is skipped.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.Events;

public class MouseInButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    
    [SerializeField] private EmptyEvent mouseEnterButton;
    public UnityEvent onMouseEnter;
    public UnityEvent onMouseExit;
    [SerializeField] private EmptyEvent mouseExitButton;
    
    public void OnPointerEnter(PointerEventData eventData)
    {
        if(mouseEnterButton != null)
        {
            mouseEnterButton.Value?.Invoke();
        }

        if (onMouseEnter != null)
        {
            onMouseEnter.Invoke();
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        if(mouseExitButton != null)
        {
            mouseExitButton.Value?.Invoke();
        }

        if (onMouseExit != null)
        {
            onMouseExit.Invoke();
        }
    }

}
