/*
 * Forwards pointer enter and exit events from the UI event system to two UnityEvents assigned in
 * the Inspector, so hover reactions are wired without code.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class ButtonHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] public UnityEvent mouseEnter;
    [SerializeField] public UnityEvent mouseExit;

    public void OnPointerEnter(PointerEventData data)
    {
        mouseEnter.Invoke();  
       
    }
    
    public void OnPointerExit(PointerEventData data)
    {
        mouseExit.Invoke();
    }
}
