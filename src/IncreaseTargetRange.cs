/*
 * Writes a localized "range +N blocks" description into an UpgradePrice and, on WhenBought,
 * extends a WeaponPrefData's damagePoints with the next entries of FullDamagePoints. The
 * description is set in Awake and rebuilt through the LanguageChanged subscription, which
 * OnDestroy removes. FullDamagePoints is read in array order, so the order the generator writes it
 * in is the order in which points are unlocked.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// Increases the range of the damage field of the weapon
/// </summary>
public class IncreaseTargetRange : MonoBehaviour
{
    [SerializeField] //language
    private CurrentLanguage language;
    [SerializeField] //weapon name
    private LocalString weaponName;
    [SerializeField] //increases 
    private LocalString increaseText;
    [SerializeField] //range
    private LocalString rangeText;
    [SerializeField] //by
    private LocalString byText;
    [SerializeField] //blocks
    private LocalString blocksText;
    [SerializeField] //weapon
    private WeaponPrefData weapon;
    [SerializeField] //increase amount
    private int increase;
    /// <summary>
    /// Fetched with GetComponent in Awake and written to at once, so the object needs an
    /// UpgradePrice.
    /// </summary>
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
            case CurrentLanguage.Languages.Japanese:
                // Here the unit text follows the number directly; only the default case inserts
                // spaces, including one before the unit.
                upgradePrice.description = increaseText.GetText(language) + weaponName.GetText(language)
                + rangeText.GetText(language) + " +" + increase.ToString() + blocksText.GetText(language);
                break;
            case CurrentLanguage.Languages.SimplifiedChinese:
                upgradePrice.description = increaseText.GetText(language) + weaponName.GetText(language)
                + rangeText.GetText(language) + " +" + increase.ToString() + blocksText.GetText(language);
                break;
            case CurrentLanguage.Languages.TraditionalChinese:
                upgradePrice.description = increaseText.GetText(language) + weaponName.GetText(language)
                + rangeText.GetText(language) + " +" + increase.ToString() + blocksText.GetText(language);
                break;
            default:
                upgradePrice.description = increaseText.GetText(language) + " " + weaponName.GetText(language)
                + " " + rangeText.GetText(language) + " +" + increase.ToString() + " " + blocksText.GetText(language);
                break;
        }
    }

    /// <summary>
    /// DO NOT USE
    /// </summary>
    public void WhenBought()
    {
        // Counts how many full points were already added, assuming damagePoints begins with the
        // start points. With 26 start points and 36 damage points, startCount is 10, so increase 5
        // copies FullDamagePoints[10] through [14].
        int startCount = weapon.damagePoints.Count - weapon.StartDamagePoints.Length;
        for (int i = startCount; i < startCount + increase; i++)
        {
            // Unlike the target upgrade, this adds as many points as fit and then stops. With
            // FullDamagePoints.Length 12, startCount 10 and increase 5, indices 10 and 11 are
            // added, and the method returns at 12.
            if (i >= weapon.FullDamagePoints.Length)
            {
                Debug.Log(" max amount of targets added to " + weapon.name);
                return;
            }
            weapon.damagePoints.Add(weapon.FullDamagePoints[i]);
        }  
    }

    private void OnDestroy()
    {
        language.LanguageChanged -= SetDescription;
    }
}
