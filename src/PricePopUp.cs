/*
 * Every frame, in the editor as well as in play, stacks the price directly below the description.
 */
using TMPro;
using UnityEngine;

[ExecuteAlways]
public class PricePopUp : MonoBehaviour
{
    [SerializeField] private RectTransform description;
    [SerializeField] private RectTransform price;
    void LateUpdate()
    {
        // The price's centre goes half of each height below the description's centre, so with
        // centre pivots their edges meet.
        float distanceFromDesc = description.anchoredPosition.y - description.rect.height / 2 
                                                                - price.rect.height / 2;
        Vector2 pos = new Vector2(description.anchoredPosition.x, distanceFromDesc);
        price.anchoredPosition = pos;
    }
}
