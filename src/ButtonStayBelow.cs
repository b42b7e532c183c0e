/*
 * In edit and play mode, while execute is set, keeps buttonAbove's y at buttonBelow's y minus both
 * heights plus offset; heights 50 and 40, offset 10 and y 0 give -80.
 */
using UnityEngine;

[ExecuteAlways]
public class ButtonStayBelow : MonoBehaviour
{
    [SerializeField] private RectTransform buttonBelow;
    [SerializeField] private RectTransform buttonAbove;
    [SerializeField] private float offset;
    [SerializeField] private bool execute;

    void Update()
    {
        if (!execute) return;
        buttonAbove.anchoredPosition = new Vector2(buttonAbove.anchoredPosition.x,
            buttonBelow.anchoredPosition.y - buttonBelow.rect.height - buttonAbove.rect.height + offset
            
            );
    }
}
