/*
 * Turns an upgrade purchase into a whole-number scaling of one field of a shared OreMultipliers
 * object, and keeps the upgrade's description text in the current language. Awake caches the
 * sibling UpgradePrice, writes the description once and then subscribes to LanguageChanged so that
 * later language switches rewrite it. OnDestroy removes that subscription. DoUpgrade and
 * UndoUpgrade pick the field from the serialized type and pass a getter and setter for it to Do or
 * Undo, which multiply or divide by multiplyAmount.
 */
using UnityEngine;
using System;

public class IncreaseMultiplier : MonoBehaviour
{

    [SerializeField] LocalString increaseText, thingIncrease, byText, all;

    [SerializeField] long multiplyAmount;
    [SerializeField] OreMultipliers multipliers;
    [SerializeField] CurrentLanguage currentLanguage;
    UpgradePrice upgradePrice;

    /// <summary>
    /// Chooses which OreMultipliers field DoUpgrade and UndoUpgrade change; a value outside the
    /// enum matches no case and changes nothing.
    /// </summary>
    [SerializeField] MultiplyType type;

    [SerializeField] AssignHashVectors assign;
    [SerializeField] LocalString explainPrestige;
    [SerializeField] PrestigeLevel prestigeLevel;

    public enum MultiplyType
    {
        OreCollection, OreDrop, GoldAmount, BarConversion, OreTime, OreCritMultiplier
    }

    void Awake()
    {
        // Must run before SetDescription, which writes into this component; if the GameObject has
        // no UpgradePrice, the next call throws a NullReferenceException.
        upgradePrice = GetComponent<UpgradePrice>();
        SetDescription(currentLanguage.language);

        currentLanguage.LanguageChanged += SetDescription;
    }

    void SetDescription(CurrentLanguage.Languages language)
    {
        // The Japanese and both Chinese cases join the pieces with no spaces, while every other
        // language puts a space between words; for multiplyAmount 2 and a prestigeMultiplier of
        // 0.25 the text ends with "X2", the prestige text and "25%".
        switch (language)
        {
            case CurrentLanguage.Languages.Japanese:
                upgradePrice.description = increaseText.GetText(language) + all.GetText(language) + thingIncrease.GetText(language) + byText.GetText(language) + "X" + multiplyAmount.ToString() + explainPrestige.GetText(language) + (prestigeLevel.prestigeMultiplier * 100).ToString() + "%";
                break;
            case CurrentLanguage.Languages.SimplifiedChinese:
                upgradePrice.description = increaseText.GetText(language) + all.GetText(language) + thingIncrease.GetText(language) + byText.GetText(language) + "X" + multiplyAmount.ToString() + explainPrestige.GetText(language) + (prestigeLevel.prestigeMultiplier * 100).ToString() + "%";
                break;
            case CurrentLanguage.Languages.TraditionalChinese:
                upgradePrice.description = increaseText.GetText(language) + all.GetText(language) + thingIncrease.GetText(language) + byText.GetText(language) + "X" + multiplyAmount.ToString() + explainPrestige.GetText(language) + (prestigeLevel.prestigeMultiplier * 100).ToString() + "%";
                break;
            default:
                upgradePrice.description = increaseText.GetText(language) + " " + all.GetText(language) + " " + thingIncrease.GetText(language) + " " + byText.GetText(language) + "X" + multiplyAmount.ToString() + " " + explainPrestige.GetText(language) + " " + (prestigeLevel.prestigeMultiplier * 100).ToString() + "%";
                break;
        }
    }

    public void DoUpgrade()
    {
        switch (type)
        {
            // Each case passes lambdas that read and write one field, so Do and Undo stay generic
            // over which multiplier is touched.
            case MultiplyType.OreCollection:
                Do(multipliers, multiplyAmount, script => script.oreCollection, (script, value) => script.oreCollection = value);
                break;
            case MultiplyType.OreDrop:
                Do(multipliers, multiplyAmount, script => script.oreDrop, (script, value) => script.oreDrop = value);
                break;
            case MultiplyType.GoldAmount:
                Do(multipliers, multiplyAmount, script => script.goldAmount, (script, value) => script.goldAmount = value);
                break;
            case MultiplyType.BarConversion:
                Do(multipliers, multiplyAmount, script => script.barConversion, (script, value) => script.barConversion = value);
                break;
            case MultiplyType.OreTime:
                Do(multipliers, multiplyAmount, script => script.oreTime, (script, value) => script.oreTime = value);
                break;
            case MultiplyType.OreCritMultiplier:
                Do(multipliers, multiplyAmount, script => script.oreCritMultiplier, (script, value) => script.oreCritMultiplier = value);
                break;
        }
    }

    /// <summary>
    /// Reverses DoUpgrade on the same field: multiplying a long and then dividing by the same
    /// amount is exact, so a value of 3 with multiplyAmount 4 goes to 12 and back to 3, as long as
    /// the product did not overflow.
    /// </summary>
    public void UndoUpgrade()
    {
        switch (type)
        {
            case MultiplyType.OreCollection:
                Undo(multipliers, multiplyAmount, script => script.oreCollection, (script, value) => script.oreCollection = value);
                break;
            case MultiplyType.OreDrop:
                Undo(multipliers, multiplyAmount, script => script.oreDrop, (script, value) => script.oreDrop = value);
                break;
            case MultiplyType.GoldAmount:
                Undo(multipliers, multiplyAmount, script => script.goldAmount, (script, value) => script.goldAmount = value);
                break;
            case MultiplyType.BarConversion:
                Undo(multipliers, multiplyAmount, script => script.barConversion, (script, value) => script.barConversion = value);
                break;
            case MultiplyType.OreTime:
                Undo(multipliers, multiplyAmount, script => script.oreTime, (script, value) => script.oreTime = value);
                break;
            case MultiplyType.OreCritMultiplier:
                Undo(multipliers, multiplyAmount, script => script.oreCritMultiplier, (script, value) => script.oreCritMultiplier = value);
                break;
        }
    }

    /// <summary>
    /// Reads the current field value through getter and writes back its product with increase; the
    /// multipliers parameter shadows the field of the same name.
    /// </summary>
    public void Do(OreMultipliers multipliers, long increase, Func<OreMultipliers, long> getter, Action<OreMultipliers, long> setter)
    {
        setter(multipliers, getter(multipliers) * increase);
    }

    public void Undo(OreMultipliers multipliers, long increase, Func<OreMultipliers, long> getter, Action<OreMultipliers, long> setter)
    {
        // Integer division truncates, so a value that is not divisible by increase, such as 7 with
        // an increase of 2, comes back as 3; an increase of zero throws a DivideByZeroException.
        setter(multipliers, getter(multipliers) / increase);
    }

    void OnDestroy()
    {
        // Unsubscribing stops the shared CurrentLanguage from calling SetDescription on this
        // destroyed component.
        currentLanguage.LanguageChanged -= SetDescription;
    }
}
