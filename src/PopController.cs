/*
 * Each frame while Execute is on, even in edit mode, fits the description text to its background
 * image and stacks the price strip under it. The image grows to the text height plus
 * offsetVertical.
 */
using UnityEngine;

[ExecuteAlways]
public class PopController : MonoBehaviour
{
    [SerializeField] private RectTransform textDescription;
    [SerializeField] private RectTransform imageDescription;
    [SerializeField] private RectTransform imagePrice;
    [SerializeField] private float offsetHorizontal;
    [SerializeField] private float offsetVertical;
    [SerializeField] private bool Execute;
    [SerializeField] private float priceOffset;

    private void Update()
    {
        if (!Execute) return;

        UpdateRectTransforms();
    }

    private void UpdateRectTransforms()
    {
        textDescription.anchoredPosition = imageDescription.anchoredPosition;
        textDescription.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, imageDescription.rect.width - offsetHorizontal);
        imageDescription.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, textDescription.rect.height + offsetVertical);
        imagePrice.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, imageDescription.rect.width);
        // The centres are half the heights apart minus priceOffset. With image height 100, price
        // height 40 and offset 5, the price centre sits 65 below and overlaps the image by 5.
        imagePrice.anchoredPosition = imageDescription.anchoredPosition + Vector2.down * (imageDescription.rect.height / 2 + imagePrice.rect.height / 2 - priceOffset);
    }
}
