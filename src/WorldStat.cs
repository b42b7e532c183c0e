/*
 * Shows one world's ore panel: an image, a health label and number, and a multiplier label and
 * number, all positioned in code. It also runs in edit mode and re-places the rects every Update.
 * ShowWorldValues fills the sprite and texts, forces text meshes and layouts to rebuild so widths
 * match the new strings, then positions the rects; StopDisplaying hides the image and empties the
 * texts.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;
[ExecuteAlways]
public class WorldStat : MonoBehaviour
{
    [SerializeField] private Image image;

    [SerializeField] private RectTransform oreImage;
    [SerializeField] private RectTransform oreHealth;
    [SerializeField] private RectTransform oreHealthNum;
    [SerializeField] private RectTransform oreMultiplier;
    [SerializeField] private RectTransform oreMultiplierNum;

    [SerializeField] private TextMeshProUGUI oreHealthText;
    [SerializeField] private TextMeshProUGUI oreHealthNumText;
    [SerializeField] private TextMeshProUGUI oreMultiplierText;
    [SerializeField] private TextMeshProUGUI oreMultiplierNumText;
    [SerializeField] private float offset;
    [SerializeField] private float downOffset;
    [SerializeField] private float numOffset;
    private void Update()
    {
        DisplayRects();
    }

    private void DisplayRects()
    {
        // Order matters because each call reads the rect placed just before it: health beside the
        // image, its number beside health, the multiplier row under health, its number beside
        // that.
        AnchorPrevious(oreImage,oreHealth, 0,false);
        AnchorPrevious(oreHealth, oreHealthNum,0,true);
        AnchorBelow(oreHealth, oreMultiplier,offset);
        AnchorPrevious(oreMultiplier, oreMultiplierNum,0,true);
    }

    /// <summary>
    /// Shifts belowTrans so its left edge lines up with aboveTrans when both pivots are centred,
    /// and downOffset lower; above at x 0 width 100 with below width 40 gives x -30.
    /// </summary>
    private void AnchorBelow(RectTransform aboveTrans, RectTransform belowTrans, float offset)
    {
        belowTrans.anchoredPosition = new Vector2(aboveTrans.anchoredPosition.x - aboveTrans.rect.width / 2 + belowTrans.rect.width / 2,
                aboveTrans.anchoredPosition.y - downOffset);
    }

    /// <summary>
    /// Places currentRect to the right of previousRect at the same y, adding numOffset for number
    /// texts; previous at x 0 width 80 and current width 40 with numOffset 5 gives x 65.
    /// </summary>
    private void AnchorPrevious(RectTransform previousRect,RectTransform currentRect, float offset,bool isNum)
    {
        float off =0;
        if (isNum) off = numOffset;
        currentRect.anchoredPosition = new Vector2(previousRect.anchoredPosition.x + previousRect.rect.width / 2 +
            currentRect.rect.width / 2 + offset + off, previousRect.anchoredPosition.y);
    }

    public void ShowWorldValues(FloatHolder ore, int multiplier, LocalString[] health, LocalString multiplierText, CurrentLanguage lang,NewWorld world)
    {
        image.gameObject.SetActive(true);
        if (ore.unlocked)
        {
            image.sprite = ore.RawOreSprite;
        }
        if (!ore.unlocked)
        {
            image.sprite = ore.unkownSprite;
        }
        // Health scales by 3 per prestige: ore health 10, start health 5 and prestige 2 show 135.
        oreHealthNumText.text = NumberLetterConverter.ConvertNumber((ore.oreHealth + world.startHealth) * Mathf.Pow(3,world.currentPrestige));
        oreMultiplierNumText.text = "X" + NumberLetterConverter.ConvertNumber(multiplier * Mathf.Pow(3, world.currentPrestige));

        Localization.AssignStringFont(lang, multiplierText, oreMultiplierText);

        // The colon is appended after the localized label is assigned so it follows the translated
        // text.
        oreMultiplierText.text += ":";

        lang.AssignString(health, oreHealthText);

        oreHealthText.text += ":";

        // Regenerating text meshes and rebuilding layouts now means DisplayRects reads widths for
        // the new strings instead of stale ones.
        oreHealthNumText.ForceMeshUpdate(false, false);
        oreMultiplierNumText.ForceMeshUpdate(false, false);
        oreMultiplierText.ForceMeshUpdate(false, false);
        oreHealthText.ForceMeshUpdate(false, false);
        
        LayoutRebuilder.ForceRebuildLayoutImmediate(oreHealth);
        LayoutRebuilder.ForceRebuildLayoutImmediate(oreImage);
        LayoutRebuilder.ForceRebuildLayoutImmediate(oreHealthNum);
        LayoutRebuilder.ForceRebuildLayoutImmediate(oreMultiplier);
        LayoutRebuilder.ForceRebuildLayoutImmediate(oreMultiplierNum);
        DisplayRects();
    }
    public void StopDisplaying()
    {
        image.sprite = null;
        image.gameObject.SetActive(false);
        oreHealthText.text = "";
        oreHealthNumText.text = "";
        oreMultiplierText.text = "";
        oreMultiplierNumText.text = "";
    }
}
