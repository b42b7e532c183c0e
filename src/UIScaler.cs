/*
 * In Awake, sizes this RectTransform to the target aspect ratio fitted inside the canvas. It also
 * sets the CanvasScaler to match the limiting axis.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class UIScaler : MonoBehaviour
{
    [SerializeField] float targetAspect = 1920.0f/1080.0f;
    [SerializeField] RectTransform trans;
    [SerializeField] RectTransform canvas;
    [SerializeField] Canvas canvasScaler;
    void Awake()
    {
        ChangeScale();
    }

    void ChangeScale()
    {
        float currentAspect = canvas.rect.width / canvas.rect.height;
        // When the canvas is wider than the target, the rect takes the full height and gets its
        // width from the aspect. For example, 2560x1080 gives 1920x1080, with matching by height.
        if (currentAspect > targetAspect)
        {
            float height = canvas.rect.height;

            canvasScaler.GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight = 1;
            Debug.Log(height);
            trans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
            trans.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, height * targetAspect);
        }
        else if (currentAspect < targetAspect)
        {
            // When the canvas is taller, the rect takes the full width and gets its height from
            // the aspect. Equal aspects change nothing.
            float width = canvas.rect.width;

            canvasScaler.GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight = 0;
            Debug.Log(width);
            trans.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
            trans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, width/targetAspect);
        }
    }
}
