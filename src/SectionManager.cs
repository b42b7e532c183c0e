/*
 * Switches the base screen between five sections, each a GameObject with its own tab button. Each
 * Open method returns at once if its section object is already active. Otherwise it turns that
 * section on and the other four off, gives its button pressedColour and the other four
 * defaultColour, and records the choice in currentSection. The grid lines in lineRenderers are
 * shown only by the upgrade section, and only the shop path clears the pop-up display.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manager of the different sections with the base of the player object
/// </summary>
public class SectionManager : MonoBehaviour
{
    /// <summary>enum which determines what the current section is open</summary>
    public enum Sections
    {
        Shop,
        Upgrade,
        Factory,
        Processing,
        Extraction
    }
    [Tooltip("Game object that contains the shop")]
    [SerializeField] private GameObject ShopSection;
    [Tooltip("Gameobject that contains the upgrade Canvas")]
    [SerializeField] private GameObject upgradeCanvas;
    [Tooltip("Gameobject that contains the lines for the grid")]
    [SerializeField] private GameObject lineRenderers;
    [Tooltip("Section for the factory section")]
    [SerializeField] private GameObject factorySection;
    [Tooltip("Section for the processing section")]
    [SerializeField] private GameObject processingSection;
    [Tooltip("Section for the extraction section")]
    [SerializeField] private GameObject extractionSection;
    /// <summary>
    /// Both sprites are shared by all five buttons; after any Open call that passes its guard,
    /// exactly one button holds pressedColour.
    /// </summary>
    [Tooltip("sprite which is the default sprite")]
    [SerializeField] private Sprite defaultColour;
    [Tooltip("sprite which is the pressed sprite")]
    [SerializeField] private Sprite pressedColour;
    [Tooltip("shop button")]
    [SerializeField] private Button shop;
    [Tooltip("upgrade button")]
    [SerializeField] private Button upgrade;
    [Tooltip("Factory button")]
    [SerializeField] private Button factory;
    [Tooltip("Processing button")]
    [SerializeField] private Button processing;
    [Tooltip("Extraction button")]
    [SerializeField] private Button extraction;
    /// <summary>the current section which the player is in</summary>
    public Sections currentSection;

    /// <summary> Method which will open the shop section </summary>
    public void OpenShopSection()
    {
        // The guard checks only the section object, so if it was turned on elsewhere, the buttons,
        // lines and currentSection are left untouched.
        if (ShopSection.activeSelf)
        {
            return;
        }
        ShopSection.SetActive(true);
        // The shop hides the grid lines, which only the upgrade section shows.
        lineRenderers.SetActive(false);
        upgradeCanvas.SetActive(false);
        factorySection.SetActive(false);
        processingSection.SetActive(false);
        extractionSection.SetActive(false);
        // The pop-up is closed on this path alone; the other sections leave it as it is.
        PopUpDisplay.instance.DisablePop();
        shop.image.sprite = pressedColour;
        upgrade.image.sprite = defaultColour;
        factory.image.sprite = defaultColour;
        processing.image.sprite = defaultColour;
        extraction.image.sprite = defaultColour;

        // currentSection is written last, after all objects and sprites are switched.
        currentSection = Sections.Shop;
    }

    /// <summary> Method which will open the upgrade section </summary>
    public void OpenUpgradeSection()
    {
        if (upgradeCanvas.activeSelf)
        {
            return;
        }
        upgradeCanvas.SetActive(true);
        ShopSection.SetActive(false);
        // The lines come on together with the upgrade canvas.
        lineRenderers.SetActive(true);
        factorySection.SetActive(false);
        processingSection.SetActive(false);
        extractionSection.SetActive(false);

        shop.image.sprite = defaultColour;
        upgrade.image.sprite = pressedColour;
        factory.image.sprite = defaultColour;
        processing.image.sprite = defaultColour;
        extraction.image.sprite = defaultColour;


        currentSection = Sections.Upgrade;
    }

    /// <summary> Method which will open the factory section </summary>
    public void OpenFactorySection()
    {
        // Same guard as the shop: an already active factory section changes nothing.
        if (factorySection.activeSelf)
        {
            return;
        }
        upgradeCanvas.SetActive(false);
        ShopSection.SetActive(false);
        // Every section other than upgrade turns lineRenderers off.
        lineRenderers.SetActive(false);
        factorySection.SetActive(true);
        processingSection.SetActive(false);
        extractionSection.SetActive(false);

        shop.image.sprite = defaultColour;
        upgrade.image.sprite = defaultColour;
        factory.image.sprite = pressedColour;
        processing.image.sprite = defaultColour;
        extraction.image.sprite = defaultColour;


        currentSection = Sections.Factory;
    }

    /// <summary> Method which will open the Processing section </summary>
    public void OpenProcessingSection()
    {
        // Returning early also skips resetting the button sprites.
        if (processingSection.activeSelf)
        {
            return;
        }
        upgradeCanvas.SetActive(false);
        ShopSection.SetActive(false);
        lineRenderers.SetActive(false);
        factorySection.SetActive(false);
        processingSection.SetActive(true);
        extractionSection.SetActive(false);

        shop.image.sprite = defaultColour;
        upgrade.image.sprite = defaultColour;
        factory.image.sprite = defaultColour;
        processing.image.sprite = pressedColour;
        extraction.image.sprite = defaultColour;


        currentSection = Sections.Processing;
    }

    /// <summary> Method which will open the extraction section </summary>
    public void OpenExtractionSection()
    {
        // Extraction follows the same pattern: its object on, every other section and the lines
        // off.
        if (extractionSection.activeSelf)
        {
            return;
        }
        upgradeCanvas.SetActive(false);
        ShopSection.SetActive(false);
        lineRenderers.SetActive(false);
        factorySection.SetActive(false);
        processingSection.SetActive(false);
        extractionSection.SetActive(true);

        shop.image.sprite = defaultColour;
        upgrade.image.sprite = defaultColour;
        factory.image.sprite = defaultColour;
        processing.image.sprite = defaultColour;
        extraction.image.sprite = pressedColour;


        // currentSection reflects the last Open call that got past its guard.
        currentSection = Sections.Extraction;
    }
}
