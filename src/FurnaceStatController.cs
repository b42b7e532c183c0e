/*
 * Shows a localized title and a set of stat rows for one factory's data. statsToUse and
 * furnaceStat are paired by index, so the Nth stat kind is written into the Nth row. OnEnable
 * hides everything until DisplayStats is called, and StopDisplay hides it again.
 */
using UnityEngine;
using TMPro;

public class FurnaceStatController : MonoBehaviour
{
	[SerializeField] private FurnaceStat[] furnaceStat;
	[SerializeField] private FactoryStats[] statsToUse;
	[SerializeField] private TextMeshProUGUI title;
	[SerializeField] private LocalString furnace;
	[SerializeField] private CurrentLanguage lang;
	[SerializeField] private IntHolder cubesMultiplier;

	public enum FactoryStats { Speed, Batch, OreToBar };

	public static FurnaceStatController Instance;

    private void OnEnable()
    {
		StopDisplay();
    }

	public void DisplayStats(FactoryData data)
	{
		int index = 0;
		title.gameObject.SetActive(true);
		foreach (var stat in furnaceStat) {
			stat.gameObject.SetActive(true);
		}

		// The title is built from the substance's name followed by the furnace string.
		lang.AssignString(new LocalString[] { data.substanceCreated.valueName, furnace }, title);

		// statsToUse must not be longer than furnaceStat, because index walks both arrays
		// together.
		foreach (var stats in statsToUse) {
			StatAssign(stats, furnaceStat[index], data);
			index++;
		}
	}



	private void StatAssign(FactoryStats stats, FurnaceStat furnaceStat, FactoryData data)
	{
		switch (stats) {
			case FactoryStats.Speed:
				// Converts processSpeed to a per-minute figure; for example, 50 becomes 50 / 100 *
				// 60 = 30.
				furnaceStat.SetStat(data.processSpeed / 100f * 60f);
				break;

			case FactoryStats.Batch:
				furnaceStat.SetStat(data.batchNumber);
				break;

			case FactoryStats.OreToBar:
				furnaceStat.SetStat(data.substanceCreated.barConversion);
				break;
		}
	}

	public void StopDisplay()
	{
		title.gameObject.SetActive(false);
		foreach(var stat in furnaceStat) {
			stat.gameObject.SetActive(false);
		}
	}
}
