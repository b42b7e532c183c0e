/*
 * Panel for crafting an item in a chosen quantity from a shared CrafterData. The minus and plus
 * buttons step craftAmount through the amounts table, Max asks the data for the largest amount,
 * and each change recomputes and redraws the full price. currentPrice caches that price so Update
 * can toggle the affordability marker every frame. Craft attempts go through CrafterData.Craft,
 * whose result selects the success or the denial animation and sound. The batching controls appear
 * only once the crafter has unlocked batching.
 */
using UnityEngine;
using TMPro;
using UnityEngine.TextCore;

public class ItemCrafterCraft : MonoBehaviour
{
	[SerializeField] private PriceDisplayScript craftPrice;
	[SerializeField] private CrafterData crafter;
	[SerializeField] private LocalString materialName;
	[SerializeField] private TextMeshProUGUI craftAmountText;
	[SerializeField] private GameObject batchObject;
	[SerializeField] private GameObject maxObject;
	[SerializeField] private AnimationClip buttonClick;
	[SerializeField] private AnimationClip canAfford;
	[SerializeField] private AnimationClip cantAfford;
	[SerializeField] private Animator minusAnimator;
	[SerializeField] private Animator plusAnimator;
	[SerializeField] private Animator buttonAnimator;
	[SerializeField] private Animator maxAnimator;
	[SerializeField] private AudioClip buttonClickSound;
	[SerializeField] private AudioClip boughtSound;
	[SerializeField] private AudioClip cantBuySound;
	[SerializeField] private GameObject plus;
	[SerializeField] private MaterialShow materialShow;

	/// <summary>
	/// Holds the last ReturnFullPrice result; it is refreshed on enable and in SetPrice and read by
	/// Update.
	/// </summary>
	private Price currentPrice;

	private void OnEnable()
	{
		// In max mode the label shows maxAmount; otherwise it shows the amount at the current
		// index.
		if (!crafter.currentlyMax) {
			craftAmountText.text = NumberLetterConverter.ConvertNumber(crafter.amounts[crafter.craftAmount]);
		}
		if (crafter.currentlyMax) {
			craftAmountText.text = NumberLetterConverter.ConvertNumber(crafter.maxAmount);
		}
		currentPrice = crafter.ReturnFullPrice();
		SetPrice();

		// Until batching is unlocked, the quantity controls stay hidden.
		if (!crafter.unlockedBatching) {
			batchObject.SetActive(false);
			maxObject.SetActive(false);
			return;
		}
		batchObject.SetActive(true);
		maxObject.SetActive(true);

	}

	private void Update()
	{
		// The plus marker is shown only while the cached total price can be afforded.
		if (!currentPrice.CanAfford(0)) {
			plus.SetActive(false);
			return;
		}
		plus.SetActive(true);
	}

	public void DecreaseCraftAmount()
	{
		// Any manual step leaves max mode, even when the index cannot move.
		crafter.currentlyMax = false;
		// At the bottom of the table the label and price are still refreshed, which also clears a
		// max display, but no click feedback plays.
		if (crafter.craftAmount <= 0) {
			craftAmountText.text = NumberLetterConverter.ConvertNumber(crafter.amounts[crafter.craftAmount]);
			SetPrice();
			return;
		}
		minusAnimator.Play(buttonClick.name, 0, 0f);
		SoundManager.instance.PlaySound(buttonClickSound);

		crafter.craftAmount--;
		craftAmountText.text = NumberLetterConverter.ConvertNumber(crafter.amounts[crafter.craftAmount]);
		SetPrice();
	}

	public void Max()
	{
		crafter.currentlyMax = true;
		// CurrentMax may clear currentlyMax again, so the label is chosen after the call from
		// whichever mode is left.
		crafter.CurrentMax();
		if (crafter.currentlyMax) {
			craftAmountText.text = NumberLetterConverter.ConvertNumber(crafter.maxAmount);
		}
		if (!crafter.currentlyMax) {
			craftAmountText.text = NumberLetterConverter.ConvertNumber(crafter.amounts[crafter.craftAmount]);
		}
		maxAnimator.Play(buttonClick.name, 0, 0f);
		SoundManager.instance.PlaySound(buttonClickSound);
		SetPrice();
	}

	public void IncreaseCraftAmount()
	{
		crafter.currentlyMax = false;
		// The upper bound is the last index of amounts, which keeps craftAmount inside the table.
		if (crafter.craftAmount >= crafter.amounts.Length - 1) {
			craftAmountText.text = NumberLetterConverter.ConvertNumber(crafter.amounts[crafter.craftAmount]);
			SetPrice();
			return;
		}
		plusAnimator.Play(buttonClick.name, 0, 0f);
		SoundManager.instance.PlaySound(buttonClickSound);

		crafter.craftAmount++;
		craftAmountText.text = NumberLetterConverter.ConvertNumber(crafter.amounts[crafter.craftAmount]);
		SetPrice();
	}

	public void CraftEnter()
	{
		materialShow.ShowEvent(crafter.craftPrice);
	}

	public void CraftExit() {
		materialShow.UnShowEvent(crafter.craftPrice);
	}

	public void CraftClicked()
	{
		if (!crafter.Craft()) {
			buttonAnimator.Play(cantAfford.name, 0, 0f);
			SoundManager.instance.PlaySound(cantBuySound);
		} else {
			buttonAnimator.Play(canAfford.name, 0, 0f);
			SoundManager.instance.PlaySound(boughtSound);
		}
	}

	public void SetPrice()
	{
		currentPrice = crafter.ReturnFullPrice();
		craftPrice.DisplayPrice(crafter.ReturnFullPrice(), 0);
	}
}
