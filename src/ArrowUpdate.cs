/*
 * Shows two numbers on either side of an arrow. SetArrow writes both texts and forces TextMeshPro
 * and the layout to recompute their sizes at once. SetPos then places each label so its inner edge
 * sits offset units from the arrow's edge.
 */
using TMPro;
using UnityEngine;

public class ArrowUpdate : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI number1;
    [SerializeField] TextMeshProUGUI number2;
    [SerializeField] RectTransform number1Rect;
    [SerializeField] RectTransform number2Rect;
    [SerializeField] RectTransform arrowRect;
    [SerializeField] float offset;

    void SetPos()
    {
        // The left label's centre goes to the arrow's x, minus half of each width, minus offset.
        // For example, arrow x 0, widths 80 and 40 and offset 10 give -40 - 20 - 10 = -70.
        number1Rect.anchoredPosition = new Vector2(arrowRect.anchoredPosition.x
                                     - number1Rect.rect.width / 2 - arrowRect.rect.width /2 - offset, 
                                       number1Rect.anchoredPosition.y);

        number2Rect.anchoredPosition = new Vector2(arrowRect.anchoredPosition.x
                                     + number2Rect.rect.width / 2 + arrowRect.rect.width / 2 + offset, 
                                       number2Rect.anchoredPosition.y);
    }
    
    public void SetArrow(float number1, float number2)
    {
        this.number1.text = number1.ToString();
        this.number2.text = number2.ToString();
        this.number1.ForceMeshUpdate();
        this.number2.ForceMeshUpdate();

        UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(number1Rect);
        UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(number2Rect);
        SetPos();
    }
}
