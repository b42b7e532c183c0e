/*
 * Animates a UI element's scale on pointer events: hovering enlarges it and pressing shrinks it
 * briefly, while Update eases the real scale toward the current target. The press shrink lasts
 * shrinkLength seconds, then returns to the hover or rest scale depending on whether the pointer
 * is still inside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonShrink : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
{
    [SerializeField] RectTransform rect;

    [SerializeField] float hoverScale = 1.1f;
    [SerializeField] float pressScale = 0.9f;
    [SerializeField] float speed = 50f;
    [SerializeField] float shrinkLength = 0.1f;

    Coroutine coroutine;

    bool inside;

    Vector3 normalScale;
    Vector3 targetScale;

    void Start()
    {
        normalScale = rect.localScale;

        targetScale = normalScale;
    }

    void Update()
    {
        // The blend factor is Time.deltaTime * speed. At speed 50 and a 0.016 s frame it is 0.8,
        // so 80% of the remaining gap closes each frame, and factors above 1 are clamped so the
        // target is reached at once.
        rect.localScale = Vector3.Lerp(rect.transform.localScale, targetScale, Time.deltaTime * speed);
    }

    public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
        targetScale = normalScale * hoverScale;
        inside = true;
    }

    public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
    {
        targetScale = normalScale;
        inside = false;
    }

    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // A press while the shrink coroutine is still running is ignored.
        if (coroutine != null)
        {
            return;
        }

        targetScale = normalScale * pressScale;

        coroutine = StartCoroutine(ShrinkRoutine());
    }

    IEnumerator ShrinkRoutine()
    {
        yield return new WaitForSeconds(shrinkLength);

        targetScale = inside ? normalScale * hoverScale : normalScale;

        coroutine = null;
    }
}
