/*
 * Every frame, in the editor as well as in play, stacks the title directly above the description.
 */
using UnityEngine;

[ExecuteAlways]
public class PopUp : MonoBehaviour
{
    [SerializeField] private RectTransform description;
    [SerializeField] private RectTransform title;
    void LateUpdate()
    {
        // The title's centre goes half of each height above the description's centre. For example,
        // y 0 with heights 100 and 40 gives 70.
        float distanceFromDesc = description.anchoredPosition.y + description.rect.height/2 + title.rect.height/2;
        Vector2 pos = new Vector2(description.anchoredPosition.x, distanceFromDesc);
        title.anchoredPosition = pos;
    }

}
