/*
 * Lock overlay for a two-stage unlock held in UnlockedClass. Before the first unlock it shows only
 * the locked state, after it shows the price, and once the second unlock is bought it hides itself
 * and reveals unlockObject. A purchase charges the price, calls SecondUnlock, and starts a
 * coroutine that waits out the bought animation before swapping the objects. The coroutine handle
 * is kept so that a repeat click or a disable can stop the pending swap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class NewUnlockUI : MonoBehaviour
{
	[SerializeField] private GameObject unlockObject;
	[SerializeField] private PriceDisplayScript priceDisplay;
	[SerializeField] private UnlockedClass unlockedClass;
	[SerializeField] private Animator animator;
	[SerializeField] private AnimationClip lockDenied;
	[SerializeField] private AnimationClip boughtLock;
	[SerializeField] private AnimationClip lockHover;
	[SerializeField] private AudioClip boughtSound;
	[SerializeField] private AudioClip cantBuy;
	[SerializeField] private AudioClip hoverClip;

    private Coroutine animationCoroutine;
	private void OnEnable()
	{
		// When already fully unlocked, the unlocked content is shown and this overlay deactivates.
		if (unlockedClass.secondUnlocked) {
			unlockObject.SetActive(true);
			this.gameObject.SetActive(false);
			return;
		}
		if (unlockedClass.unlocked) {
			unlockObject.SetActive(false);
			this.gameObject.SetActive(true);
			priceDisplay.gameObject.SetActive(true);
			priceDisplay.DisplayPrice(unlockedClass.unlockPrice, 0);
			return;
		} else {
			this.gameObject.SetActive(true);
			unlockObject.SetActive(false);
			priceDisplay.gameObject.SetActive(false);
		}
	}

	public void UnlockClicked()
	{
		if (unlockedClass.secondUnlocked) {
			return;
		}
		// Not yet purchasable: only the denial sound plays, with no animation.
		if (!unlockedClass.unlocked) {
			SoundManager.instance.PlaySound(cantBuy, 0.07f);
			return;
		}
		if (unlockedClass.unlocked && !unlockedClass.unlockPrice.CanAfford(0)) {
			animator.Play(lockDenied.name, 0, 0f);
			SoundManager.instance.PlaySound(cantBuy, 0.07f);
		} else {
			unlockedClass.unlockPrice.BuyUnit(0);
			unlockedClass.SecondUnlock();
			SoundManager.instance.PlaySound(boughtSound, 0.07f);
			// Any running swap is stopped before a new one starts.
			if (animationCoroutine != null) {
				StopCoroutine(animationCoroutine);
			}
			animationCoroutine = StartCoroutine(UnlockRoutine());
		}
	}

	public IEnumerator UnlockRoutine()
	{
		animator.Play(boughtLock.name, 0, 0f);
		// Waiting for the clip's length makes the swap happen after the bought animation ends.
		yield return new WaitForSeconds(boughtLock.length);
		unlockObject.SetActive(true);
		this.gameObject.SetActive(false);
	}

	public void HoverEnter()
	{
		// Hover feedback is skipped while the overlay itself is inactive.
		if (!this.gameObject.activeSelf) { return; }
		animator.Play(lockHover.name, 0, 0f);
		SoundManager.instance.PlaySound(hoverClip);
		animator.enabled = true;
	}

	private void OnDisable()
	{
		if (animationCoroutine != null) {
			StopCoroutine(animationCoroutine);
		}

		// If the overlay is disabled during the animation after a purchase, the swap happens here
		// instead of in the stopped coroutine.
		if (unlockedClass.secondUnlocked) {
			unlockObject.SetActive(true);
			this.gameObject.SetActive(false);
		}

	}
}
