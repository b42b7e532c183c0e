/*
 * Keeps an icon and text in step with an ore source every frame, in one of three modes chosen in
 * the Inspector. OreGained shows a holder's change amount with its raw ore sprite. Value shows
 * only the holder's sprite and colour, and Price shows an entry's price with its ore's sprite.
 * ChangeOreDisplay or SetPrice supplies the source, and ResetDisplay clears and hides everything
 * until a new holder arrives.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DisplayOre : MonoBehaviour
{
    [SerializeField] Image image;

    [SerializeField] TextMeshProUGUI oreText;

    enum DisplayType
    {
        OreGained,
        Price,
        Value
    }

    [SerializeField] DisplayType display;

    [SerializeField] Image panel;

    [SerializeField] TextContract contract;

    [HideInInspector] public FloatHolder oreToDisplay;

    PriceEntry entry;

    private void Update()
    {
        DisplayOres();
    }

    public void ChangeOreDisplay(FloatHolder newOre)
    {
        oreToDisplay = newOre;
    }

    void DisplayOres()
    {
        // Price mode reads entry instead of oreToDisplay, so it keeps drawing even when no holder
        // is set.
        if (oreToDisplay == null && display != DisplayType.Price)
        {
            return;
        }

        image.gameObject.SetActive(true);
        oreText.gameObject.SetActive(true);

        // Only the gained and value modes control the background panel; Price leaves it alone here
        // and in ResetDisplay.
        if (display == DisplayType.OreGained || display == DisplayType.Value)
        {
            panel.gameObject.SetActive(true);
        }

        switch (display)
        {
            case DisplayType.OreGained:
                oreText.text = NumberLetterConverter.ConvertNumberDouble(oreToDisplay.oreChange);
                image.sprite = oreToDisplay.RawOreSprite;
                oreText.color = oreToDisplay.color;
                break;

            case DisplayType.Value:
                // Value mode changes sprite and colour but leaves the text as it was.
                image.sprite = oreToDisplay.OreSprite;
                oreText.color = oreToDisplay.color;
                break;

            case DisplayType.Price:
                oreText.text = NumberLetterConverter.ConvertNumber(entry.price);
                image.sprite = entry.ore.OreSprite;
                oreText.color = entry.ore.color;
                break;

            default:
                break;
        }
    }

    public void ResetDisplay()
    {
        oreToDisplay = null;
        image.sprite = null;
        oreText.text = null;

        image.gameObject.SetActive(false);
        oreText.gameObject.SetActive(false);

        if (display == DisplayType.OreGained || display == DisplayType.Value)
        {
            panel.gameObject.SetActive(false);
        }
    }

    public void SetPrice(PriceEntry entry)
    {
        this.entry = entry;
    }

    /// <summary>
    /// Returns the current holder, or null after ResetDisplay or before any holder is set.
    /// </summary>
    public FloatHolder IsDisplaying()
    {
        if (oreToDisplay == null)
        {
            return null;
        }

        return oreToDisplay;
    }
}
