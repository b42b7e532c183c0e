/*
 * Drives one factory panel from a shared FactoryData object. OnEnable syncs the sprites, the pause
 * icon, the price labels and the lock overlays to the stored state, and Update refreshes the cog
 * progress and the affordability markers every frame. The upgrade buttons spend through the data's
 * batch and speed Price objects, then raise the bought counters and multiply batchNumber or
 * processSpeed, so the same counter picks both the shown price and the next charge. Non-miner
 * panels subscribe to the substance's amount-changed event while enabled and unsubscribe in
 * OnDisable; miners show a " + " batch figure instead. Hover handlers pass the current price to
 * MaterialShow.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Security.Cryptography;

public class FactoryUIReact : MonoBehaviour
{
	[SerializeField] private Image image;
	[SerializeField] private SinglePrice batchPrice;
	[SerializeField] private SinglePrice speedPrice;
	/// <summary>
	/// Shared state that every method here reads and writes; it is protected so subclasses can
	/// reach the same data.
	/// </summary>
	[SerializeField] protected FactoryData factoryData;
	[SerializeField] private AudioClip boughtSound;
	[SerializeField] private AudioClip cantBuySound;
	[SerializeField] private AnimationClip boughtClip;
	[SerializeField] private AnimationClip cantBuy;
	[SerializeField] private Animator speedAnimator;
	[SerializeField] private Animator batchAnimator;
	[SerializeField] private TextMeshProUGUI amountToCreate;
	[SerializeField] private GameObject speedLock;
	[SerializeField] private GameObject batchLock;
	[SerializeField] private GameObject batchPlus;
	[SerializeField] private GameObject speedPlus;
	[SerializeField] private Sprite pauseSprite;
	[SerializeField] private Sprite playSprite;
	[SerializeField] private Image pauseButton;
	/// <summary>
	/// Miners show the batch size as " + n" and never subscribe to OnAmountToCreateChanged; other
	/// panels show the substance's pending amountToCreate.
	/// </summary>
	[SerializeField] private bool isMiner;
	/// <summary>
	/// Crafters keep their own image sprite rather than the raw ore sprite.
	/// </summary>
	[SerializeField] private bool isCrafter;
	[SerializeField] private CogScript cogScript;
	[SerializeField] private FurnaceStatController furnaceStats;
	[SerializeField] private MaterialShow materialShow;

	private void OnEnable()
	{
		// A locked factory deactivates and returns before it subscribes or draws anything.
		if (!factoryData.unlocked) { gameObject.SetActive(false); return; }

		if (!isMiner)
		{
			// This subscription is paired with the removal in OnDisable, so the handler is
			// attached only while the panel is enabled.
			factoryData.substanceCreated.OnAmountToCreateChanged += UpdateAmountToCreate;

		}

		if (isMiner)
		{
			amountToCreate.text = " + " + NumberLetterConverter.ConvertNumber(factoryData.batchNumber);
		}

		if (image != null && !isCrafter)
		{
			image.sprite = factoryData.substanceCreated.RawOreSprite;
		}

		// The button shows the action a click will take: the pause icon while running, the play
		// icon while paused.
		if (!factoryData.paused && pauseButton != null)
		{
			pauseButton.sprite = pauseSprite;
		}
		if (factoryData.paused && pauseButton != null)
		{
			pauseButton.sprite = playSprite;
		}


		// Passing the bought counts as unitsBought makes each label show the cost of the next
		// level; index 0 reads only the first price entry.
		batchPrice.DisplayPrice(factoryData.batchPrice, factoryData.batchBought, 0);
		speedPrice.DisplayPrice(factoryData.SpeedPrice, factoryData.speedBought, 0);

		if (!isMiner)
		{
			amountToCreate.text = NumberLetterConverter.ConvertNumberDouble(factoryData.substanceCreated.amountToCreate);
		}

		// These four checks set the locks from scratch on each enable: at or above the cap the
		// lock replaces the price, and below it the price comes back.
		if (factoryData.speedBought >= factoryData.maxSpeed)
		{
			speedLock.SetActive(true);
			speedPrice.gameObject.SetActive(false);

		}
		if (factoryData.batchBought >= factoryData.maxBatch)
		{
			batchLock.SetActive(true);
			batchPrice.gameObject.SetActive(false);
		}
		if (factoryData.speedBought < factoryData.maxSpeed)
		{
			speedLock.SetActive(false);
			speedPrice.gameObject.SetActive(true);
		}
		if (factoryData.batchBought < factoryData.maxBatch)
		{
			batchLock.SetActive(false);
			batchPrice.gameObject.SetActive(true);
		}
	}

	public void UpdateFurnaceStats()
	{
		furnaceStats.DisplayStats(factoryData);
	}

	public void StopFurnaceStats()
	{
		furnaceStats.StopDisplay();
	}

	private void Update()
	{
		// The cog receives one minus the fill ratio, so its progress rises as currentFill falls.
		cogScript.SetCogProgress(1 - (factoryData.currentFill / factoryData.fullAmount));
		CheckPlusBatch();
		CheckPlusSpeed();
	}


	public virtual void UpdateAmountToCreate()
	{
		amountToCreate.text = NumberLetterConverter.ConvertNumberDouble(factoryData.substanceCreated.amountToCreate);
	}

	private void OnDisable()
	{
		if (!isMiner)
		{
			factoryData.substanceCreated.OnAmountToCreateChanged -= UpdateAmountToCreate;
		}

	}

	public void CheckPlusBatch()
	{
		// The plus marker appears only when the next batch level is affordable and the bought
		// count is not at maxBatch.
		if (factoryData.batchPrice.CanAfford(factoryData.batchBought) && factoryData.maxBatch != factoryData.batchBought)
		{
			batchPlus.SetActive(true);
		}
		else
		{
			batchPlus.SetActive(false);
		}
	}

	public void CheckPlusSpeed()
	{
		if (factoryData.SpeedPrice.CanAfford(factoryData.speedBought) && factoryData.maxSpeed != factoryData.speedBought)
		{
			speedPlus.SetActive(true);
		}
		else { speedPlus.SetActive(false); }
	}

	public void BatchHover()
	{
		materialShow.ShowEvent(factoryData.batchPrice);
	}

	public void BatchExit()
	{
		materialShow.UnShowEvent(factoryData.batchPrice);
	}

	public void SpeedHover()
	{
		materialShow.ShowEvent(factoryData.SpeedPrice);
	}

	public void SpeedExit()
	{
		materialShow.UnShowEvent(factoryData.SpeedPrice);
	}

	public void UpgradeBatchSize()
	{
		// Affordability is checked first, so a player who cannot pay gets the denial feedback even
		// at the cap.
		if (!factoryData.batchPrice.CanAfford(factoryData.batchBought))
		{
			batchAnimator.Play(cantBuy.name, 0, 0f);
			SoundManager.instance.PlaySound(cantBuySound);
			return;
		}
		// When buying the last level, the lock is shown and auto is switched on, and then the code
		// falls through to finish the purchase below.
		if (factoryData.batchBought == factoryData.maxBatch - 1)
		{
			batchLock.SetActive(true);
			batchPrice.gameObject.SetActive(false);
			factoryData.auto = true;
		}
		// Already at the cap: deny without charging.
		if (factoryData.batchBought == factoryData.maxBatch)
		{
			batchAnimator.Play(cantBuy.name, 0, 0f);
			SoundManager.instance.PlaySound(cantBuySound);
			return;
		}
		// Stats are refreshed before the counters change, so the furnace panel shows the values
		// from before this purchase.
		UpdateFurnaceStats();
		SoundManager.instance.PlaySound(boughtSound);
		// The charge uses the current level index before it is incremented, so the price paid
		// matches the price that was displayed.
		factoryData.batchPrice.BuyUnit(factoryData.batchBought);
		batchAnimator.Play(boughtClip.name, 0, 0f);
		factoryData.batchBought++;
		// Batch size grows geometrically: with batchIncrease 2, a batch of 5 becomes 10 and then
		// 20.
		factoryData.batchNumber *= factoryData.batchIncrease;

		if (isMiner)
		{
			amountToCreate.text = " + " + NumberLetterConverter.ConvertNumber(factoryData.batchNumber);
		}

		// Redrawing with the new count shows the next level's cost.
		batchPrice.DisplayPrice(factoryData.batchPrice, factoryData.batchBought, 0);
		if (!isMiner)
		{
			amountToCreate.text = NumberLetterConverter.ConvertNumberDouble(factoryData.substanceCreated.amountToCreate);
		}
	}


	public void PauseClicked()
	{
		// Toggles the shared paused flag; the early returns stop the second branch from flipping
		// it straight back.
		if (factoryData.paused)
		{
			factoryData.paused = false;
			pauseButton.sprite = pauseSprite;
			return;
		}
		if (!factoryData.paused)
		{
			factoryData.paused = true;
			pauseButton.sprite = playSprite;
			return;
		}
	}

	public void UpgradeSpeed()
	{
		if (!factoryData.SpeedPrice.CanAfford(factoryData.speedBought))
		{
			speedAnimator.Play(cantBuy.name, 0, 0f);
			SoundManager.instance.PlaySound(cantBuySound);
			return;
		}
		// Unlike the batch path, reaching the last speed level only shows the lock and leaves auto
		// untouched.
		if (factoryData.speedBought == factoryData.maxSpeed - 1)
		{
			speedLock.SetActive(true);
			speedPrice.gameObject.SetActive(false);
		}
		if (factoryData.speedBought == factoryData.maxSpeed)
		{
			speedAnimator.Play(cantBuy.name, 0, 0f);
			SoundManager.instance.PlaySound(cantBuySound);
			return;
		}
		UpdateFurnaceStats();
		SoundManager.instance.PlaySound(boughtSound);
		factoryData.SpeedPrice.BuyUnit(factoryData.speedBought);
		speedAnimator.Play(boughtClip.name, 0, 0f);
		// Speed multiplies per level: processSpeed 100 with speedIncrease 1.5 becomes 150.
		factoryData.processSpeed *= factoryData.speedIncrease;
		factoryData.speedBought++;
		speedPrice.DisplayPrice(factoryData.SpeedPrice, factoryData.speedBought, 0);
		if (!isMiner)
		{
			amountToCreate.text = NumberLetterConverter.ConvertNumberDouble(factoryData.substanceCreated.amountToCreate);
		}

	}
}
