/*
 * Fits the attached camera's viewport to a fixed aspect ratio once at Awake, adding bars instead
 * of stretching the image; later window resizes are not reapplied.
 */
using UnityEngine;

public class DisplayManager : MonoBehaviour
{
        [Tooltip("Target aspect ratio, e.g. 16/9")]
        public float targetAspect = 16f / 9f;

        private Camera cam;

        void Awake()
        {
                cam = GetComponent<Camera>();
                ApplyAspect();
        }

        void ApplyAspect()
        {
                float screenAspect = (float)Screen.width / Screen.height;
                // compute scale difference
                float scaleHeight = screenAspect / targetAspect;

                // With a 16:9 target, a 4:3 screen gives 1.333/1.778 = 0.75, so the viewport is
                // 75% tall and starts at y 0.125. A 21:9 screen gives about 1.31 and takes the
                // else branch, with a width of about 0.76 centred at x 0.12. An exact match gives
                // 1 and a full viewport.
                if (scaleHeight < 1f) // letterbox (black bars on top & bottom)
                {
                Rect rect = cam.rect;
                rect.width  = 1f;
                rect.height = scaleHeight;
                rect.x      = 0f;
                rect.y      = (1f - scaleHeight) / 2f;
                cam.rect    = rect;
                }
                else // pillarbox (black bars on left & right)
                {
                float scaleWidth = 1f / scaleHeight;
                Rect rect = cam.rect;
                rect.width  = scaleWidth;
                rect.height = 1f;
                rect.x      = (1f - scaleWidth) / 2f;
                rect.y      = 0f;
                cam.rect    = rect;
                }
        }
}
