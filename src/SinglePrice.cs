/*
 * Draws one entry of a Price: an icon chosen by whether the ore is unlocked and whether the price
 * is paid in ore or bars, and the amount for the given number of units bought.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SinglePrice : MonoBehaviour
{
	[SerializeField] private UnityEngine.UI.Image image;
	[SerializeField] private TextMeshProUGUI textMesh;

	public void DisplayPrice(Price price, int unitsBought, int index)
	{
		// Inactive slots are left unchanged.
		if (!gameObject.activeSelf) { return; }
		FloatHolder ore = price.entries[index].ore;
		if (ore.unlocked) {
			if (!price.isOre) {
				image.sprite = ore.OreSprite;
			}
			if (price.isOre) {
				image.sprite = ore.RawOreSprite;
			}
			textMesh.color = price.entries[index].ore.color;
		}
		// Unknown ores use placeholder sprites and green text.
		if (!ore.unlocked) {
			if (!price.isOre) {
				image.sprite = ore.unkownBarSprite;
			}
			if (price.isOre) {
				image.sprite = ore.unkownSprite;
			}
			textMesh.color = Color.green;
		}
		textMesh.text = NumberLetterConverter.ConvertNumber(price.ShowPrice(unitsBought, index));
	}
}
