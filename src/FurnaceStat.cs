/*
 * Lays out a row of UI rects from left to right, starting at leftPos, and writes one formatted
 * number into the text box at numberIndex. ExecuteAlways makes the layout run in the editor as
 * well.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

[ExecuteAlways]
public class FurnaceStat : MonoBehaviour
{
	[SerializeField] private RectTransform[] rects;
	[SerializeField] private TextMeshProUGUI[] textBoxes;
	[SerializeField] private float[] offsets;
	[SerializeField] private RectTransform leftPos;
	[SerializeField] private int numberIndex;

	private void Update()
	{
		SetPositions();
	}

	private void SetPositions()
	{
		for (int i = 0;i < rects.Length; i++) {
			if (i == 0) {
				// The first rect's left edge sits on leftPos, so its centre is half its own width
				// to the right.
				rects[i].anchoredPosition = new Vector2(leftPos.anchoredPosition.x + (rects[i].rect.width / 2),
					rects[i].anchoredPosition.y);
				continue;
			}
			// Each later centre sits half of both widths plus offsets[i] past the previous centre;
			// for example, widths 40 and 60 with offset 5 place it 50 to the right.
			rects[i].anchoredPosition = new Vector2((rects[i-1].anchoredPosition.x) +
				((rects[i-1].rect.width / 2) + (rects[i].rect.width / 2)) + offsets[i],
				rects[i-1].anchoredPosition.y);
		}
	}

	public void SetStat(float display)
	{
		textBoxes[numberIndex].text = NumberLetterConverter.ConvertNumber(display);
		// Text and layout are rebuilt at once so SetPositions reads the new widths.
		ForceUpdates();
		SetPositions();
	}

	private void ForceUpdates()
	{
		foreach (var rect in rects) {
			LayoutRebuilder.ForceRebuildLayoutImmediate(rect);
		}
		foreach (var textBox in textBoxes) {
			textBox.ForceMeshUpdate();
		}
	}
}
