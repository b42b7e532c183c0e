/*
 * Builds a localized upgrade description for the UpgradePrice on the same object and, when
 * WhenBought runs, appends entries from the weapon's fullTargets array to its targets list. Awake
 * caches the UpgradePrice, writes the text for the current language, then subscribes to
 * LanguageChanged so the text is rebuilt on every switch. OnDestroy removes that subscription.
 */
using UnityEngine;

[RequireComponent(typeof(UpgradePrice))]
/// <summary>
/// Increases the amount of targets a weapon can have
/// </summary>
public class IncreaseTargetNumber : MonoBehaviour
{
    [SerializeField] //language
    private CurrentLanguage language;
    [SerializeField] //weapon name
    private LocalString weaponName;
    [SerializeField] //increases 
    private LocalString increaseText;
    [SerializeField] //target numbers
    private LocalString targetNumber;
    [SerializeField] //by
    private LocalString byText;
    [SerializeField] //weapon
    private NewWeapon weapon;
    /// <summary>
    /// Number of fullTargets entries copied per purchase; it is also shown in the description as
    /// "+N".
    /// </summary>
    [SerializeField] //increase amount
    private int increase;
    private UpgradePrice upgradePrice;
    private void Awake()
    {
        upgradePrice = GetComponent<UpgradePrice>();
        SetDescription(language.language);
        language.LanguageChanged += SetDescription;
    }

    private void SetDescription(CurrentLanguage.Languages language)
    {
        switch (language)
        {
            // Japanese and both Chinese variants join the parts with no separator, while the
            // default case puts a space between words; all cases end with " +" and the increase.
            case CurrentLanguage.Languages.Japanese:
                upgradePrice.description = increaseText.GetText(language) + weaponName.GetText(language)
                + targetNumber.GetText(language) + " +" + increase.ToString();
                break;
            case CurrentLanguage.Languages.SimplifiedChinese:
                upgradePrice.description = increaseText.GetText(language) + weaponName.GetText(language)
                + targetNumber.GetText(language) + " +" + increase.ToString();
                break;
            case CurrentLanguage.Languages.TraditionalChinese:
                upgradePrice.description = increaseText.GetText(language) + weaponName.GetText(language)
                + targetNumber.GetText(language) + " +" + increase.ToString();
                break;
            default:
                upgradePrice.description = increaseText.GetText(language) + " " + weaponName.GetText(language)
                + " " + targetNumber.GetText(language) + " +" + increase.ToString();
                break;
        }
    }

    /// <summary>
    /// DO NOT USE
    /// </summary>
    public void WhenBought()
    {
        // Index of the first fullTargets entry still to add, assuming targets holds one entry
        // beyond those already copied (MakeTargets builds exactly one start target); with 3
        // targets, startCount is 2.
        int startCount = weapon.targets.Count - 1;
        //if too many
        if (startCount + increase > weapon.fullTargets.Length)
        {
            Debug.Log(" max amount of targets added to " + weapon.name);
            return;
        }

        //go through list adding the new targets
        for (int i = startCount; i < startCount + increase; i++)
        {
            weapon.targets.Add(weapon.fullTargets[i]);
        }
    }

    private void OnDestroy()
    {
        // Removing the handler keeps the language event from calling into a destroyed component.
        language.LanguageChanged -= SetDescription;
    }
}
