/*
 * Builds the localized description of an upgrade that adds one equipped-weapon slot, and routes
 * the upgrade's apply and undo to WeaponsEquipped. Awake writes the text into the UpgradePrice on
 * the same object and rewrites it on every language change.
 */
using UnityEngine;

public class ChangeWeaponsEquipped : MonoBehaviour
{
    [SerializeField] LocalString equippedWeapons;
    [SerializeField] LocalString byText;
    [SerializeField] LocalString increaseText;
    [SerializeField] WeaponsEquipped weaponsEquipped;
    [SerializeField] CurrentLanguage currentLanguage;
    [SerializeField] PrestigeLevel prestigeLevel;
    [SerializeField] LocalString explainPrestige;
    [SerializeField] bool isPrestige;
    UpgradePrice upgradePrice;
    void Awake()
    {
        upgradePrice = GetComponent<UpgradePrice>();
        SetDescription(currentLanguage.language);
        currentLanguage.LanguageChanged += SetDescription;
    }

    private void SetDescription(CurrentLanguage.Languages language)
    {
        // Japanese and both Chinese variants join the parts with no spaces. Other languages put a
        // space between the parts and two spaces before "+1".
        switch(language)
        {
            default:
                upgradePrice.description = increaseText.GetText(language) + " " + equippedWeapons.GetText(language) + "  +1";
                break;
            case CurrentLanguage.Languages.Japanese:
            case CurrentLanguage.Languages.SimplifiedChinese:
            case CurrentLanguage.Languages.TraditionalChinese:
                upgradePrice.description = increaseText.GetText(language) + equippedWeapons.GetText(language) + "+1";
                break;
        }
    }

    public void DoUpgrade()
    {
        weaponsEquipped.IncreaseWeaponsEquipped();
    }

    public void Undo()
    {
        weaponsEquipped.DecreaseWeaponsEquipped();
    }
}
