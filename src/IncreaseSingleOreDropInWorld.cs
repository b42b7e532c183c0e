/*
 * Multiplies the drop multiplier of one ore within one world when the upgrade is bought, and keeps
 * the upgrade's description text in the current language. Awake caches the sibling UpgradePrice,
 * writes the description and subscribes to LanguageChanged for later rewrites. Bought looks up the
 * world's entry for the ore by id and scales it.
 */
using UnityEngine;

public class IncreaseSingleOreDropInWorld : MonoBehaviour
{

    [SerializeField] LocalString increaseText, oreText, oreDropped, inText, worldText, by;
    [SerializeField] int multiplyAmount;
    [SerializeField] CurrentLanguage currentLanguage;

    UpgradePrice upgradePrice;

    [SerializeField] FloatHolder ore;
    [SerializeField] NewWorld world;

    void Awake()
    {
        upgradePrice = GetComponent<UpgradePrice>();
        SetDescription(currentLanguage.language);

        currentLanguage.LanguageChanged += SetDescription;
    }

    void SetDescription(CurrentLanguage.Languages language)
    {
        // The Japanese and both Chinese cases join the text pieces directly, while other languages
        // put a space between them; every case ends with " X" and the amount, such as " X3".
        switch (language)
        {
            case CurrentLanguage.Languages.Japanese:
                upgradePrice.description = increaseText.GetText(language) + oreText.GetText(language) + oreDropped.GetText(language) + inText.GetText(language) + worldText.GetText(language) + by.GetText(language) + " X" + multiplyAmount.ToString();
                break;
            case CurrentLanguage.Languages.SimplifiedChinese:
                upgradePrice.description = increaseText.GetText(language) + oreText.GetText(language) + oreDropped.GetText(language) + inText.GetText(language) + worldText.GetText(language) + by.GetText(language) + " X" + multiplyAmount.ToString();
                break;
            case CurrentLanguage.Languages.TraditionalChinese:
                upgradePrice.description = increaseText.GetText(language) + oreText.GetText(language) + oreDropped.GetText(language) + inText.GetText(language) + worldText.GetText(language) + by.GetText(language) + " X" + multiplyAmount.ToString();
                break;
            default:
                upgradePrice.description = increaseText.GetText(language) + " " + oreText.GetText(language) + " " + oreDropped.GetText(language) + " " + inText.GetText(language) + " " + worldText.GetText(language) + " " + by.GetText(language) + " X" + multiplyAmount.ToString();
                break;
        }
    }

    public void Bought()
    {
        SingleOreMultiple s = ReturnSingleOreMultiple();
        if (s == null) return;

        // Repeated purchases compound, so a multiplier of 2 with a multiplyAmount of 3 becomes 6,
        // then 18.
        s.multiplier *= multiplyAmount;
    }

    SingleOreMultiple ReturnSingleOreMultiple()
    {
        // Returns the first entry whose ore id matches; with no match it logs and returns null,
        // and Bought then does nothing.
        foreach (SingleOreMultiple s in world.oreMultiples)
        {
            if (s.ore.id == ore.id)
            {
                return s;
            }
        }

        Debug.Log("no ore multiple found");
        return null;
    }
}
