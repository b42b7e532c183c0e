/*
 * Spreads a Price's entries over three SinglePrice slots. One entry goes in the middle slot, two
 * go in the outer slots, three fill all slots in order, and none hides every slot. Counts above
 * three match no case and leave the slots as they were.
 */
using UnityEngine;
using TMPro;
using System.Linq;
using UnityEngine.UIElements;

public class PriceDisplayScript : MonoBehaviour
{
	[SerializeField] private SinglePrice[] singlePrices;

    public void DisplayPrice(Price price, int unitsBought)
	{
		switch (price.entries.Count)
		{
			case 0: HidePrice(); return;

			case 1:
				// The outer slots are hidden, and the middle slot is activated before it is drawn,
				// because SinglePrice ignores calls on inactive objects.
				singlePrices[0].gameObject.SetActive(false);
				singlePrices[2].gameObject.SetActive(false);
				singlePrices[1].gameObject.SetActive(true);
				singlePrices[1].DisplayPrice(price, unitsBought, 0);
				return;

			case 2:
				singlePrices[1].gameObject.SetActive(false);
				// The slots are activated before DisplayPrice, because an inactive slot would
				// ignore the call.
				singlePrices[0].gameObject.SetActive(true);
				singlePrices[2].gameObject.SetActive(true);
				singlePrices[0].DisplayPrice(price, unitsBought, 0);
				singlePrices[2].DisplayPrice(price, unitsBought, 1);
				return;

			case 3:
				singlePrices[1].gameObject.SetActive(true);
				singlePrices[0].gameObject.SetActive(true);
				singlePrices[2].gameObject.SetActive(true);
				singlePrices[0].DisplayPrice(price, unitsBought, 0);
				singlePrices[1].DisplayPrice(price, unitsBought, 1);
				singlePrices[2].DisplayPrice(price, unitsBought, 2);
				return;
		}
	}

	public void HidePrice()
	{
		foreach(var single in singlePrices) {
			single.gameObject.SetActive(false);
		}
	}
}
