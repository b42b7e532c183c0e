using UnityEngine;

// used in prestige menu to arrange two images into one cohesive sprite
[ExecuteInEditMode]
public class PriceArranged : MonoBehaviour
{
   [SerializeField] private RectTransform text; //  the text (cash symbol) that and image will be formatted on
   [SerializeField] private RectTransform image; // the image element that will be set up next to the text
   [SerializeField] private bool execute; // it can be executed in editor mode to define offsets and sizing
   [SerializeField] private float offset, offsetHeight; // offset between image and text and offset on the height, respectively
    public void OnEnable()
    {
        // sets up the recttransforms and manages the maths so that the image and the text are in the same place and not overlappingon the persitgae button 
        image.anchoredPosition = new Vector2(text.anchoredPosition.x - (image.rect.width / 2) - (text.rect.width / 2) + offset, text.anchoredPosition.y + offsetHeight);
    }

    // for editor mode only 
    private void Update()
    {
        // ExecuteInEditMode runs Update in the editor; execute gates the continuous re-layout.
        if(!execute)
        {// allows the user to test edit values in editor mode
            return;
        }
        image.anchoredPosition = new Vector2(text.anchoredPosition.x - (image.rect.width / 2) - (text.rect.width / 2) + offset, text.anchoredPosition.y + offsetHeight);
    }
}
