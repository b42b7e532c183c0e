// Stand-in for Unity's UI (RectTransform, Canvas, UnityEngine.UI: Image, Button, Slider, Toggle, CanvasScaler,
// LayoutRebuilder), written from the scripts' calls. Nothing is drawn: components keep what is set and hand it back.
// Not Unity's code.
using UnityEngine.Events;

namespace UnityEngine
{
    // A Transform with a rectangle: a size and a pivot, placed by anchors within its parent's rectangle.
    public class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public RectTransform() { }

        Vector2 ParentSize()
        {
            if (!(parent is RectTransform p)) return Vector2.zero;
            Rect r = p.rect;
            return new Vector2(r.width, r.height);
        }

        // Where anchoredPosition (0,0) lies in the parent's local space.
        Vector2 AnchorReference()
        {
            if (!(parent is RectTransform p)) return Vector2.zero;
            Rect r = p.rect;
            return new Vector2(r.x + r.width * (anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x),
                               r.y + r.height * (anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y));
        }

        public Rect rect
        {
            get
            {
                Vector2 ps = ParentSize();
                float w = sizeDelta.x + ps.x * (anchorMax.x - anchorMin.x), h = sizeDelta.y + ps.y * (anchorMax.y - anchorMin.y);
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }

        public Vector2 anchoredPosition
        {
            get { Vector2 a = AnchorReference(); return new Vector2(localPosition.x - a.x, localPosition.y - a.y); }
            set { Vector2 a = AnchorReference(); localPosition = new Vector3(a.x + value.x, a.y + value.y, localPosition.z); }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 ps = ParentSize();
            if (axis == Axis.Horizontal) sizeDelta = new Vector2(size - ps.x * (anchorMax.x - anchorMin.x), sizeDelta.y);
            else sizeDelta = new Vector2(sizeDelta.x, size - ps.y * (anchorMax.y - anchorMin.y));
        }
    }

    public class Canvas : Behaviour
    {
        // A screen-space canvas covers the whole screen.
        public Rect pixelRect => new Rect(0f, 0f, Screen.width, Screen.height);
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : MonoBehaviour
    {
        Image imageField;
        // The graphic the button tints or swaps; by default the Image on its own object.
        public Image image
        {
            get => imageField != null ? imageField : (go != null ? GetComponent<Image>() : null);
            set => imageField = value;
        }
    }

    public class Slider : MonoBehaviour
    {
        [System.Serializable] public class SliderEvent : UnityEvent<float> { }

        public float minValue = 0f, maxValue = 1f;
        float valueField;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get => valueField;
            set
            {
                float v = value < minValue ? minValue : value > maxValue ? maxValue : value;
                if (v == valueField) return;
                valueField = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Toggle : MonoBehaviour
    {
        [System.Serializable] public class ToggleEvent : UnityEvent<bool> { }

        bool isOnField = true;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get => isOnField;
            set
            {
                if (value == isOnField) return;
                isOnField = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class CanvasScaler : MonoBehaviour
    {
        public float matchWidthOrHeight;
    }

    public static class LayoutRebuilder
    {
        // No layout groups are modelled, so there is nothing to rebuild.
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
