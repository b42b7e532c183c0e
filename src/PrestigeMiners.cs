/*
 * Panel for assigning prestige cubes to a miner held in MinerData. The plus and minus buttons ask
 * the data to change the cube count and play click feedback only when it reports a change, then
 * redraw the cube count, batch size and ore bonus. The cog follows the fill on every physics step,
 * and an OnCraft handler is attached on enable and removed on disable.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class PrestigeMiners : MonoBehaviour
{
	[SerializeField] private MinerData minerData;
	[SerializeField] private TextMeshProUGUI cubesAssignedText;
	[SerializeField] private TextMeshProUGUI amountToCreate;
	[SerializeField] private TextMeshProUGUI oreDropText;
	[SerializeField] private Slider slider;
	[SerializeField] private Image image;
	[SerializeField] private CogScript cogScript;
	[SerializeField] private AudioClip typeClick;
	[SerializeField] private AnimationClip buttonClick;
	[SerializeField] private Animator minus;
	[SerializeField] private Animator plus;

	private void OnEnable()
	{
		// A locked miner deactivates before it subscribes.
		if (!minerData.unlocked) { gameObject.SetActive(false); return; }
		// The slider is set once from the fill ratio; only the cog keeps updating afterwards.
		slider.value = 1 - minerData.currentFill / minerData.fullAmount;
		minerData.OnCraft += Mined;
		image.sprite = minerData.substanceCreated.RawOreSprite;
		Display();
	}

	private void Mined()
	{
	}

	private void FixedUpdate()
	{
		cogScript.SetCogProgress(1 - minerData.currentFill / minerData.fullAmount);
	}

	public void IncreasePrestige()
	{
		// Display runs even when nothing changed, so the labels match the data after every click.
		if (minerData.IncreaseCube()) {
			SoundManager.instance.PlaySound(typeClick);
			plus.Play(buttonClick.name, 0, 0f);
		}
		Display();
	}

	public void DecreasePrestige()
	{
		if (minerData.DecreaseCube()) {
			SoundManager.instance.PlaySound(typeClick);
			minus.Play(buttonClick.name, 0, 0f);
		}
		Display();
	}

	private void OnDisable()
	{
		minerData.OnCraft -= Mined;
	}

	private void Display()
	{
		cubesAssignedText.text = minerData.cubesAssigned.ToString();
		amountToCreate.text = " + " + NumberLetterConverter.ConvertNumber(minerData.batchNumber);
		oreDropText.text =" X " + minerData.substanceCreated.prestigeOreBonus.ToString();
	}
}
