/*
 * Shows a notification while any locked weapon or world can be afforded, rechecking on every
 * physics step. While the notification is shown and not hovered, a countdown replays its attention
 * animation every timeBetweenAnim seconds.
 */
using UnityEngine;

public class PriceNotification : MonoBehaviour
{
	[SerializeField] private NewWeapon[] weapons;
	[SerializeField] private NewWorld[] worlds;
	[SerializeField] private GameObject notification;
	[SerializeField] private AnimationClip clip;
	[SerializeField] private Animator animator;
    [SerializeField] private float timeBetweenAnim;
	private float currentTime;
	private bool mouseInButton;

	private void OnEnable()
	{
		CheckPrice();
	}

	private void FixedUpdate()
	{
		CheckPrice();
		if (!notification.activeSelf) {
			return;
		}
		if (mouseInButton) {
			return;
		}
		currentTime -= Time.fixedDeltaTime;
		if (currentTime <= 0) {
			Animate();
			currentTime = timeBetweenAnim;
		}
	}

	private void CheckPrice()
	{
		// The first affordable locked entry shows the marker and ends the search; if none is
		// found, the marker is hidden.
		foreach (var weapon in weapons) {
			if (!weapon.unlocked && weapon.price.CanAfford(0)) {
				notification.SetActive(true);
				return;
			}
		}
		foreach (var world in worlds) {
			if (!world.unlocked && world.price.CanAfford(0)) {
				notification.SetActive(true);
				return;
			}
		}
		notification.SetActive(false);
	}

	private void Animate()
	{
		animator.Play(clip.name, 0, 0f);
	}

	public void OnMouseEnter()
	{
		mouseInButton = true;
		// Hovering resets the countdown, so the animation waits a full interval after the pointer
		// leaves.
		currentTime = timeBetweenAnim;
	}

	public void OnMouseExit()
	{
		mouseInButton = false;
	}
}
