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
        if (currentAspect > targetAspect)
        {
            float width = canvas.rect.height;

            canvasScaler.GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight = 1;
            Debug.Log(width);
            trans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (float)width);
            trans.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, (float)width * targetAspect);
        }
        else if (currentAspect < targetAspect)
        {
            float height = canvas.rect.width;

            canvasScaler.GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight = 0;
            Debug.Log(height);
            trans.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, (float)height);
            trans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, (float)height/targetAspect);
        }
    }
}
