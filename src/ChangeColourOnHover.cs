/*
 * Swaps an Image's sprite rather than its colour: hoverImage while the pointer is over the
 * element, defualtImage once it leaves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
public class ChangeColourOnHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private Image image;
    [SerializeField] private Sprite defualtImage;
    [SerializeField] private Sprite hoverImage;

    public void OnPointerEnter(PointerEventData eventData)
    {
        image.sprite = hoverImage;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        image.sprite = defualtImage;
    }
}
