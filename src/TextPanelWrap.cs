using UnityEngine;

// arranges the panel to wrap the text plus an offset. mainly used for hover buttons like allt the UI buttons at the top
[ExecuteAlways]
public class TextPanelWrap : MonoBehaviour
{
   [SerializeField] private RectTransform text; // needs the rect transform of the text
   [SerializeField] private RectTransform backGround; // needs the backgrounds rcttransform so many changes to it can be made
   [SerializeField] private float leftOffset, rightOffset, topOffset, bottomOffset; // offsets of teh four sides of the background
   [SerializeField] private bool execute; // for editor mode stuff
   [SerializeField] private CurrentLanguage language; // if required, the font renderer may need to change depending on the langauge

    void Update()
    {
        if(!execute)
        {//allows for editor mode changes and checking
            return;
        }

        // Lets the component sit in the editor before references are assigned.
        if(backGround == null || text == null)
        {//no need to run when there's nothing to change
            return;
        }

        //sizes background
        backGround.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, text.rect.width + leftOffset + rightOffset);
        backGround.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, text.rect.height + topOffset + bottomOffset);
        //formats above the button anchor it is attached to
        backGround.anchoredPosition = new Vector2(text.anchoredPosition.x - leftOffset + rightOffset, text.anchoredPosition.y + topOffset - bottomOffset);
    }
}
