/*
 * Lifts a UI element by offset while the pointer is over it and eases it back afterwards: Start
 * records the rest and raised positions, the pointer handlers flip a flag, and Update moves toward
 * the chosen target.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonRise : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private RectTransform rect;

    [SerializeField] private float offset;
    [SerializeField] private float transitionRate;

    private bool cursorInside;
    private Vector2 startPosition;
    private Vector2 endPosition;

    private void Start()
    {
        startPosition = rect.anchoredPosition;
        endPosition = rect.anchoredPosition + Vector2.up * offset;
    }
    private void Update()
    {
        Vector2 position = cursorInside ? endPosition : startPosition;
            // Lerping by transitionRate times deltaTime covers a fraction of the remaining gap
            // each frame; rate 10 at 60 fps moves about a sixth per frame.
            rect.anchoredPosition =  Vector2.Lerp(rect.anchoredPosition, position, transitionRate * Time.deltaTime);
    }
    public void OnPointerEnter(PointerEventData pointerEventData)
    {
         cursorInside = true;
    }

    public void OnPointerExit(PointerEventData pointerEventData)
    {
        cursorInside = false;
    }
}
