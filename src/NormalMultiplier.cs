/*
 * Multiplies one chosen field of a shared OreMultipliers object by multiplyAmount when WhenBought
 * runs, and writes a localized description into the UpgradePrice on the same object. The type
 * field picks the target. WhenBought passes a getter and setter lambda for that field to Do, which
 * reads, multiplies and writes the value back. The description is built in Awake and rebuilt on
 * each LanguageChanged event.
 */
using System;
using UnityEngine;

/// <summary>
/// Use this for increasing the values of the global ore multiplier
/// </summary>
public class NormalMultiplier : MonoBehaviour
{
    //Don't add LocalString items directly, use a multiple runtime language script with item in an array
    [SerializeField] //increases
    private LocalString increaseText;
    [SerializeField]
    private LocalString thingIncrease;
    [SerializeField] //by
    private LocalString byText;
    [SerializeField] //all
    private LocalString all;
    /// <summary>
    /// Factor applied on each purchase. A value of 1 leaves the field unchanged, and 0 sets it to
    /// zero.
    /// </summary>
    [SerializeField] //amount
    private long multiplyAmount;
    [SerializeField]
    private OreMultipliers multipliers;
    [SerializeField] //language
    private CurrentLanguage currentLanguage;
    [SerializeField]
    private MultiplyType type;
    private UpgradePrice upgradePrice;
    private void Awake()
    {
        upgradePrice = GetComponent<UpgradePrice>();
        SetDescription(currentLanguage.language);
        currentLanguage.LanguageChanged += SetDescription;
    }

    private void SetDescription(CurrentLanguage.Languages language)
    {
        switch (language)
        {
            // The Japanese and Chinese texts show multiplyAmount * 50 followed by "X" and the
            // amount, so 2 gives "100X2". The default text shows only "X2".
            case CurrentLanguage.Languages.Japanese:
                upgradePrice.description = increaseText.GetText(language)
                + all.GetText(language) + thingIncrease.GetText(language) + byText.GetText(language)
                + (multiplyAmount*50).ToString() + "X" + multiplyAmount.ToString();
                break;
            case CurrentLanguage.Languages.SimplifiedChinese:
                upgradePrice.description = increaseText.GetText(language)
                + all.GetText(language) + thingIncrease.GetText(language) + byText.GetText(language)
                + (multiplyAmount * 50).ToString() + "X" + multiplyAmount.ToString();
                break;
            case CurrentLanguage.Languages.TraditionalChinese:
                upgradePrice.description = increaseText.GetText(language)
                + all.GetText(language) + thingIncrease.GetText(language) + byText.GetText(language)
                + (multiplyAmount * 50).ToString() + "X" + multiplyAmount.ToString();
                break;
            default:
                upgradePrice.description = increaseText.GetText(language) + " " + all.GetText(language)
                + " " + thingIncrease.GetText(language) + " " + byText.GetText(language) + "X"
                + multiplyAmount.ToString();
                break;
        }
    }

    /// <summary>
    /// Unity serializes enum fields by their integer value, so reordering these members changes
    /// which field an existing inspector setting selects.
    /// </summary>
    public enum MultiplyType
    {
        OreCollection, OreDrop, GoldAmount, BarConversion, OreTime, OreCritMultiplier
    }

    /// <summary>
    /// DO NOT USE
    /// </summary>
    public void WhenBought()
    {
        // The default branch leaves the multipliers untouched for any value outside the enum.
        switch (type)
        {
            case MultiplyType.OreCollection:
                Do(multipliers, multiplyAmount, script => script.oreCollection,
                    (script, value) => script.oreCollection = value);
                break;
            case MultiplyType.OreDrop:
                Do(multipliers, multiplyAmount, script => script.oreDrop,
                    (script, value) => script.oreDrop = value);
                break;
            case MultiplyType.GoldAmount:
                Do(multipliers, multiplyAmount, script => script.goldAmount,
                    (script, value) => script.goldAmount = value);
                break;
            case MultiplyType.BarConversion:
                Do(multipliers, multiplyAmount, script => script.barConversion,
                    (script, value) => script.barConversion = value);
                break;
            case MultiplyType.OreTime:
                Do(multipliers, multiplyAmount, script => script.oreTime,
                    (script, value) => script.oreTime = value);
                break;
            case MultiplyType.OreCritMultiplier:
                Do(multipliers, multiplyAmount, script => script.oreCritMultiplier,
                    (script, value) => script.oreCritMultiplier = value);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reads the field through getter, multiplies it and stores the result through setter. With
    /// oreDrop 3 and increase 2 it becomes 6, and a second purchase makes it 12, so purchases
    /// compound. In C#'s default unchecked context, a product beyond the long range wraps.
    /// </summary>
    public void Do(OreMultipliers multipliers, long increase,
        Func<OreMultipliers, long> getter, Action<OreMultipliers, long> setter)
    {
        setter(multipliers, getter(multipliers) * increase);
    }
}
