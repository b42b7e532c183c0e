/*
 * Sizes a panel to fit an image and a price label side by side and positions both inside it.
 * OnEnable does this once, and LateUpdate repeats it every frame when execute is set.
 */
using UnityEngine;
using TMPro;

public class PanelPrice : MonoBehaviour
{
    [SerializeField] private RectTransform imageTrans;
    [SerializeField] private RectTransform priceTrans;
    [SerializeField] private RectTransform panel;
    [SerializeField] private float offset;
    [SerializeField] private float barOffset;
    [SerializeField] private bool execute;

    private void OnEnable()
    {
        // The width is the sum of both children plus offset; for example, 30 + 70 + 10 = 110.
        panel.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal , imageTrans.rect.width + priceTrans.rect.width + offset);
        panel.anchoredPosition = new Vector2(offset, 0f);
        // The price is pushed toward the right edge: with panel 110, price 70 and offset 10, its x
        // is (110 - 70) / 2 - 10 = 10.
        priceTrans.anchoredPosition = new Vector2(((panel.rect.width - priceTrans.rect.width) / 2) - offset, panel.anchoredPosition.y);
        // The image sits barOffset left of the price's left edge; with the numbers above, that is
        // 10 - 35 - barOffset.
        imageTrans.anchoredPosition = new Vector2(priceTrans.anchoredPosition.x - priceTrans.rect.width / 2 - barOffset, imageTrans.anchoredPosition.y);
    }

	private void LateUpdate()
	{
        if (!execute) { return; }
		panel.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, imageTrans.rect.width + priceTrans.rect.width + offset);
		panel.anchoredPosition = new Vector2(offset, 0f);
		priceTrans.anchoredPosition = new Vector2(((panel.rect.width - priceTrans.rect.width) / 2) - offset, panel.anchoredPosition.y);
		imageTrans.anchoredPosition = new Vector2(priceTrans.anchoredPosition.x - priceTrans.rect.width / 2 - barOffset, imageTrans.anchoredPosition.y);
	}
}
