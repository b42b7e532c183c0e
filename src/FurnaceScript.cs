/*
 * Furnace variant of the factory panel; it can switch the ore count text to a highlight colour and
 * later restore the saved colour.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UIElements;

public class FurnaceScript : FactoryUIReact
{
	[SerializeField] private TextMeshProUGUI oreNumber;
	[SerializeField] private Color buyColor;
	private Color color;
	public void ShowOreColor()
	{
		color = oreNumber.color;
		oreNumber.color = buyColor;
	}

	public void UnShowOreColor() {
		oreNumber.color = color;
	}

}
