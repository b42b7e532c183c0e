/*
 * Turns a single configured upgrade into two behaviours: a localized description shown through the
 * sibling UpgradePrice, and an in-place change to one numeric field on a shared data asset when
 * the upgrade is bought. Awake builds the description and subscribes to language changes, and
 * OnDestroy removes that subscription. WhenBought uses increaseWhat to pick the target asset, the
 * field and the number type that the increase string is parsed as. It then hands these to one of
 * four DoUpgrade overloads, which apply a flat add, a proportional add or a proportional subtract
 * depending on the percentage flags.
 */
using System.Globalization;
using TMPro;
using UnityEngine;

/// <summary>
/// RequireComponent makes sure an UpgradePrice sits on the same GameObject, so the GetComponent
/// call in Awake finds one and later writes to its description and arrow numbers have a target.
/// </summary>
[RequireComponent(typeof(UpgradePrice))]
public class IncreaseSomethingBy : MonoBehaviour
{
    /// <summary>
    /// Awake reads and subscribes to this without a null check, so it must be assigned on every
    /// instance.
    /// </summary>
    [SerializeField] private CurrentLanguage currentLanguage;

    /// <summary>
    /// These are the word pieces naming the upgraded thing, joined in array order after
    /// increaseText. In spaced languages each piece gets a leading space; in the others they are
    /// run together.
    /// </summary>
    [SerializeField] private LocalString[] thingIncrease;
    [SerializeField] private LocalString increaseText;
    [SerializeField] private LocalString byText;

    /// <summary>
    /// When set, the description is shown as a percentage and DoUpgrade multiplies the current
    /// value by the increase and adds the product. If reversePercentage is also set, no overload
    /// takes this branch: the int, float and long overloads fall through to a flat add, and the
    /// double overload only logs.
    /// </summary>
    [SerializeField] private bool isPercentage = false;
    /// <summary>
    /// This flag changes only the description text, which switches to percent form. The arithmetic
    /// ignores it, so with the other two flags off, "0.1" is shown as +10% but is added flatly as
    /// 0.1.
    /// </summary>
    [SerializeField] private bool visualPercentage = false;
    /// <summary>
    /// When set on its own, DoUpgrade subtracts current × increase. The description still shows a
    /// "+" sign before the percentage.
    /// </summary>
    [SerializeField] private bool reversePercentage = false;

    /// <summary>
    /// Selects which asset and field WhenBought changes, and therefore which number type the
    /// increase string must parse as.
    /// </summary>
    [SerializeField] public Upgrade increaseWhat;
    /// <summary>
    /// The increase is parsed with the invariant culture, so "." is always the decimal separator
    /// whatever the system locale. Cases that parse it as int or long need a whole-number string,
    /// otherwise Parse throws a FormatException. In percentage modes a fraction such as "0.25"
    /// means 25%.
    /// </summary>
    [SerializeField] private string increase;

    /// <summary>
    /// Only the holder that matches increaseWhat is dereferenced by WhenBought, so an instance
    /// needs that one reference set and can leave the others empty. These are ScriptableObjects
    /// changed in place, so every object sharing the same asset sees the new value.
    /// </summary>
    [SerializeField] private FloatHolder oreHolder;
    [SerializeField] private CashConverters converter;
    [SerializeField] private WeaponPrefData weaponPref;
    [SerializeField] private NewWorld world;
    [SerializeField] private NewWeapon weapon;
    /// <summary>
    /// Read only by the WorldSize case, which rebuilds the world after the size changes.
    /// </summary>
    [SerializeField] private CurrentWorld currentWorld;
    [SerializeField] private FireData fireData;
    [SerializeField] private LightningData lightningData;
    [SerializeField] private ClusterData clusterData;
    [SerializeField] private DroneData droneData;
    [SerializeField] private SupportBlockData supportData;
    [SerializeField] private RefundChance refundChance;

    /// <summary>
    /// Cached once in Awake and used by SetDescription and ShowUpgrade.
    /// </summary>
    UpgradePrice upgradePrice;

    /// <summary>
    /// The description is built immediately, so the text is correct before any language change
    /// happens. The handler added here is removed again in OnDestroy.
    /// </summary>
    void Awake()
    {
        upgradePrice = GetComponent<UpgradePrice>();
        SetDescription(currentLanguage.language);
        currentLanguage.LanguageChanged += SetDescription;
    }

    /// <summary>
    /// Rebuilds the whole description on each call from a fresh local string, so repeated language
    /// switches never stack old text. It is also the handler for LanguageChanged.
    /// </summary>
    void SetDescription(CurrentLanguage.Languages language)
    {
        // One flag decides both how the name pieces are joined and whether a space comes before
        // the "+".
        bool isSpaces = IsSpaces(language);

        string end = "";
        // For example, with increaseText "Increase" and pieces "ore", "value" in a spaced
        // language, end is " ore value" and the text reads "Increase ore value +5". In Japanese
        // the same pieces are glued with no gaps.
        foreach (LocalString s in thingIncrease)
        {
            if (isSpaces)
            {
                if (s == null) {
                    Debug.Log(GetComponent<RectTransform>().anchoredPosition);
                }
                end = end + " " + s.GetText(language);
            }
            else
                end += s.GetText(language);
        }
        // Setting any one of the three flags switches to percent text. The increase is parsed as a
        // float, multiplied by 100 and followed by "%", so "0.25" becomes "+25%". The scaled
        // number is formatted with the current culture, unlike the invariant parse.
        if (!isPercentage && !visualPercentage && !reversePercentage)
        {
            // In the flat case the raw increase string is appended exactly as written, with no
            // parsing or reformatting.
            upgradePrice.description = increaseText.GetText(language) + end + " +" + increase;
        }
        else if(isSpaces)
            upgradePrice.description = increaseText.GetText(language) + end + " +" + (float.Parse(increase, CultureInfo.InvariantCulture) * 100).ToString() + "%";
        else
            upgradePrice.description = increaseText.GetText(language) + end + "+" + (float.Parse(increase, CultureInfo.InvariantCulture) * 100).ToString() + "%";
    }
    /// <summary>
    /// Only the three enum values listed return false; any other Languages value gets spaced
    /// output.
    /// </summary>
    bool IsSpaces(CurrentLanguage.Languages language)
    {
        switch (language)
        {
            case CurrentLanguage.Languages.Japanese:
                return false;
            case CurrentLanguage.Languages.SimplifiedChinese:
                return false;
            case CurrentLanguage.Languages.TraditionalChinese:
                return false;
            default:
                return true;
        }
    }

    /// <summary>
    /// Applies the configured increase once to the live asset. Each further call applies it again,
    /// so percentage upgrades compound: 10 becomes 11, then 12.1 with "0.1". If increaseWhat
    /// matches no case, nothing changes. The parse type chosen in each case, together with the
    /// getter and setter lambdas, decides which DoUpgrade overload runs.
    /// </summary>
    public void WhenBought()
    {
        switch (increaseWhat)
        {
            // A long parse with long accessors selects the long overload. In flat mode,
            // oreCollection 3 with "2" becomes 5.
            case Upgrade.OreValue:
                DoUpgrade(
                    oreHolder,
                    long.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.oreCollection,
                    (s, v) => s.oreCollection = v
                );
                break;

            // This case parses a double but passes long accessors, so it is the only one that
            // reaches the double overload with its rounding up. In that overload only percentage
            // or reverse-percentage modes change the value.
            case Upgrade.OreDropped:
                DoUpgrade(
                    oreHolder,
                    double.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.oreDrop,
                    (s, v) => s.oreDrop = v
                );
                break;

            // A float parse selects the float overload, so oreTime accepts fractional steps such
            // as "0.5".
            case Upgrade.OreTime:
                DoUpgrade(
                    oreHolder,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.oreTime,
                    (s, v) => s.oreTime = v
                );
                break;

            case Upgrade.OreCritChance:
                DoUpgrade(
                    oreHolder,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.oreCritChance,
                    (s, v) => s.oreCritChance = v
                );
                break;

            // This is a long field, so in percentage mode the multiplier is a whole number: "1"
            // doubles oreCritMultiplier, for example 4 becomes 8.
            case Upgrade.OreCritMultiplier:
                DoUpgrade(
                    oreHolder,
                    long.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.oreCritMultiplier,
                    (s, v) => s.oreCritMultiplier = v
                );
                break;

            case Upgrade.GoldAmounts:
                DoUpgrade(
                    converter,
                    long.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.goldAmount,
                    (s, v) => s.goldAmount = v
                );
                break;

            case Upgrade.TradeValues:
                DoUpgrade(
                    converter,
                    long.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.tradeValue,
                    (s, v) => s.tradeValue = v
                );
                break;

            // WeaponNumber parses as int, so a string like "1.5" throws here instead of rounding.
            case Upgrade.WeaponNumber:
                DoUpgrade(
                    weapon,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.number,
                    (s, v) => s.number = v
                );
                break;

            // In percentage mode, damage 2 with "0.1" becomes 2 + 2 × 0.1 = 2.2.
            case Upgrade.WeaponDamage:
                DoUpgrade(
                    weaponPref,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.damage,
                    (s, v) => s.damage = v
                );
                break;

            case Upgrade.FireRadius:
                DoUpgrade(
                    weaponPref,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.fireRadius,
                    (s, v) => s.fireRadius = v
                );
                break;

            case Upgrade.FireChance:
                DoUpgrade(
                    weaponPref,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.fireChance,
                    (s, v) => s.fireChance = v
                );
                break;

            case Upgrade.FireDuration:
                DoUpgrade(
                    fireData,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.fireDuration,
                    (s, v) => s.fireDuration = v
                );
                break;

            case Upgrade.FireDamage:
                DoUpgrade(
                    fireData,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.fireDamage,
                    (s, v) => s.fireDamage = v
                );
                break;

            // This is the only case with a follow-up step: ResetWorld is called after the new size
            // has been written to the world asset.
            case Upgrade.WorldSize:
                DoUpgrade(
                    world,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.size,
                    (s, v) => s.size = v
                );
                currentWorld.ResetWorld();
                break;

            // BarConversion goes through the long overload, the same path as OreValue.
            case Upgrade.BarConversion:
                DoUpgrade(
                    oreHolder,
                    long.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.barConversion,
                    (s, v) => s.barConversion = v
                );
                break;

            case Upgrade.WorldMultiplier:
                DoUpgrade(
                    world,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.oreMultiplier,
                    (s, v) => s.oreMultiplier = v
                );
                break;

            case Upgrade.ClusterSize:
                DoUpgrade(
                    clusterData,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.clusterCount,
                    (s, v) => s.clusterCount = v
                );
                break;

            // Both lightning fields go through the int overload and read and write lightningData.
            case Upgrade.LightningChainLength:
                DoUpgrade(
                    lightningData,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.chainLength,
                    (s, v) => s.chainLength = v
                );
                break;

            case Upgrade.LightningChainNumber:
                DoUpgrade(
                    lightningData,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.chainNumber,
                    (s, v) => s.chainNumber = v
                );
                break;

            case Upgrade.SinkDepth:
                DoUpgrade(
                    weaponPref,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.sinkDepth,
                    (s, v) => s.sinkDepth = v
                );
                break;

            case Upgrade.LazerPenetration:
                DoUpgrade(
                    weaponPref,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.lazerPenetration,
                    (s, v) => s.lazerPenetration = v
                );
                break;

            // The drone ammo count parses as int, while the drone speed and fire rate cases below
            // parse as float.
            case Upgrade.MaxAmmo:
                DoUpgrade(
                    droneData,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.maxAmmo,
                    (s, v) => s.maxAmmo = v
                );
                break;

            case Upgrade.DroneSpeed:
                DoUpgrade(
                    droneData,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.droneSpeed,
                    (s, v) => s.droneSpeed = v
                );
                break;

            case Upgrade.ExplodeRadius:
                DoUpgrade(
                    weaponPref,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.explodeRadius,
                    (s, v) => s.explodeRadius = v
                );
                break;

            case Upgrade.FireRate:
                DoUpgrade(
                    droneData,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.fireRate,
                    (s, v) => s.fireRate = v
                );
                break;

            case Upgrade.FireDownChainChance:
                DoUpgrade(
                    fireData,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.downChainChance,
                    (s, v) => s.downChainChance = v
                );
                break;

            case Upgrade.FireSideChainChance:
                DoUpgrade(
                    fireData,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.sideChainChance,
                    (s, v) => s.sideChainChance = v
                );
                break;

            case Upgrade.SupportTickNumber:
                DoUpgrade(
                    supportData,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.ticks,
                    (s, v) => s.ticks = v
                );
                break;

            case Upgrade.SupportMultiplier:
                DoUpgrade(
                    supportData,
                    long.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.effectMultiplier,
                    (s, v) => s.effectMultiplier = v
                );
                break;

            // The TickRate entry changes fireDamageInterval. In reverse-percentage mode, an
            // interval of 1.0 with "0.1" becomes 0.9.
            case Upgrade.TickRate:
                DoUpgrade(
                    fireData,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.fireDamageInterval,
                    (s, v) => s.fireDamageInterval = v
                );
                break;
            case Upgrade.HitRateSink:
                DoUpgrade(
                    weaponPref,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.hitRateSink,
                    (s, v) => s.hitRateSink = v
                );
                break;

            // The SpikeTicks entry writes tickNumber on weaponPref and goes through the float
            // overload.
            case Upgrade.SpikeTicks:
                DoUpgrade(
                    weaponPref,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.tickNumber,
                    (s, v) => s.tickNumber = v
                );
                break;

            // This is the final case; refundChance goes through the float overload like the other
            // chance fields.
            case Upgrade.RefundChance:
                DoUpgrade(
                    refundChance,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.refundChance,
                    (s, v) => s.refundChance = v
                );
                break;
        }
    }

    /// <summary>
    /// Runs the same per-upgrade dispatch as WhenBought, calling DoUpgrade each time. So each call
    /// writes the increase into the target asset again, and for WorldSize it also calls ResetWorld.
    /// </summary>
    void ArrowDisplay()
    {
        switch (increaseWhat)
        {
            case Upgrade.OreValue:
                DoUpgrade(
                    oreHolder,
                    long.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.oreCollection,
                    (s, v) => s.oreCollection = v
                );
                break;

            case Upgrade.OreDropped:
                DoUpgrade(
                    oreHolder,
                    double.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.oreDrop,
                    (s, v) => s.oreDrop = v
                );
                break;

            case Upgrade.OreTime:
                DoUpgrade(
                    oreHolder,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.oreTime,
                    (s, v) => s.oreTime = v
                );
                break;

            case Upgrade.OreCritChance:
                DoUpgrade(
                    oreHolder,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.oreCritChance,
                    (s, v) => s.oreCritChance = v
                );
                break;

            case Upgrade.OreCritMultiplier:
                DoUpgrade(
                    oreHolder,
                    long.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.oreCritMultiplier,
                    (s, v) => s.oreCritMultiplier = v
                );
                break;

            case Upgrade.GoldAmounts:
                DoUpgrade(
                    converter,
                    long.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.goldAmount,
                    (s, v) => s.goldAmount = v
                );
                break;

            case Upgrade.TradeValues:
                DoUpgrade(
                    converter,
                    long.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.tradeValue,
                    (s, v) => s.tradeValue = v
                );
                break;

            case Upgrade.WeaponNumber:
                DoUpgrade(
                    weapon,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.number,
                    (s, v) => s.number = v
                );
                break;

            case Upgrade.WeaponDamage:
                DoUpgrade(
                    weaponPref,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.damage,
                    (s, v) => s.damage = v
                );
                break;

            case Upgrade.FireRadius:
                DoUpgrade(
                    weaponPref,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.fireRadius,
                    (s, v) => s.fireRadius = v
                );
                break;

            case Upgrade.FireChance:
                DoUpgrade(
                    weaponPref,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.fireChance,
                    (s, v) => s.fireChance = v
                );
                break;

            case Upgrade.FireDuration:
                DoUpgrade(
                    fireData,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.fireDuration,
                    (s, v) => s.fireDuration = v
                );
                break;

            case Upgrade.FireDamage:
                DoUpgrade(
                    fireData,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.fireDamage,
                    (s, v) => s.fireDamage = v
                );
                break;

            // As in WhenBought, the size is written first and the world is reset afterwards.
            case Upgrade.WorldSize:
                DoUpgrade(
                    world,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.size,
                    (s, v) => s.size = v
                );
                currentWorld.ResetWorld();
                break;

            case Upgrade.BarConversion:
                DoUpgrade(
                    oreHolder,
                    long.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.barConversion,
                    (s, v) => s.barConversion = v
                );
                break;

            case Upgrade.WorldMultiplier:
                DoUpgrade(
                    world,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.oreMultiplier,
                    (s, v) => s.oreMultiplier = v
                );
                break;

            case Upgrade.ClusterSize:
                DoUpgrade(
                    clusterData,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.clusterCount,
                    (s, v) => s.clusterCount = v
                );
                break;

            case Upgrade.LightningChainLength:
                DoUpgrade(
                    lightningData,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.chainLength,
                    (s, v) => s.chainLength = v
                );
                break;

            case Upgrade.LightningChainNumber:
                DoUpgrade(
                    lightningData,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.chainNumber,
                    (s, v) => s.chainNumber = v
                );
                break;

            case Upgrade.SinkDepth:
                DoUpgrade(
                    weaponPref,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.sinkDepth,
                    (s, v) => s.sinkDepth = v
                );
                break;

            case Upgrade.LazerPenetration:
                DoUpgrade(
                    weaponPref,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.lazerPenetration,
                    (s, v) => s.lazerPenetration = v
                );
                break;

            case Upgrade.MaxAmmo:
                DoUpgrade(
                    droneData,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.maxAmmo,
                    (s, v) => s.maxAmmo = v
                );
                break;

            case Upgrade.DroneSpeed:
                DoUpgrade(
                    droneData,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.droneSpeed,
                    (s, v) => s.droneSpeed = v
                );
                break;

            case Upgrade.ExplodeRadius:
                DoUpgrade(
                    weaponPref,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.explodeRadius,
                    (s, v) => s.explodeRadius = v
                );
                break;

            case Upgrade.FireRate:
                DoUpgrade(
                    droneData,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.fireRate,
                    (s, v) => s.fireRate = v
                );
                break;

            case Upgrade.FireDownChainChance:
                DoUpgrade(
                    fireData,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.downChainChance,
                    (s, v) => s.downChainChance = v
                );
                break;

            case Upgrade.FireSideChainChance:
                DoUpgrade(
                    fireData,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.sideChainChance,
                    (s, v) => s.sideChainChance = v
                );
                break;

            case Upgrade.SupportTickNumber:
                DoUpgrade(
                    supportData,
                    int.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.ticks,
                    (s, v) => s.ticks = v
                );
                break;

            case Upgrade.SupportMultiplier:
                DoUpgrade(
                    supportData,
                    long.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.effectMultiplier,
                    (s, v) => s.effectMultiplier = v
                );
                break;

            case Upgrade.TickRate:
                DoUpgrade(
                    fireData,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.fireDamageInterval,
                    (s, v) => s.fireDamageInterval = v
                );
                break;

            case Upgrade.HitRateSink:
                DoUpgrade(
                    weaponPref,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.hitRateSink,
                    (s, v) => s.hitRateSink = v
                );
                break;

            case Upgrade.SpikeTicks:
                DoUpgrade(
                    weaponPref,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.tickNumber,
                    (s, v) => s.tickNumber = v
                );
                break;

            case Upgrade.RefundChance:
                DoUpgrade(
                    refundChance,
                    float.Parse(increase, CultureInfo.InvariantCulture),
                    s => s.refundChance,
                    (s, v) => s.refundChance = v
                );
                break;
        }
    }

    /// <summary>
    /// Uses the same three-way formula as the float DoUpgrade but only reads the field. It passes
    /// the current and projected values to UpdateArrowNumbers and writes nothing back. Only a float
    /// getter is accepted, so int and long fields cannot be previewed through it.
    /// </summary>
    void ShowUpgrade<T1>(
        T1 scriptableObject,
        float increase,
        System.Func<T1, float> getter) where T1 : ScriptableObject
    {
        if (isPercentage == true && reversePercentage == false)
        {
            float current = getter(scriptableObject);
            float next = current + (current * increase);
            upgradePrice.UpdateArrowNumbers(current, next);
        }
        else if (isPercentage == false && reversePercentage == true)
        {
            float current = getter(scriptableObject);
            float next = current - (current * increase);
            upgradePrice.UpdateArrowNumbers(current, next);
        }
        else
        {
            float current = getter(scriptableObject);
            float next = current + increase;
            upgradePrice.UpdateArrowNumbers(current, next);
        }
    }

    /// <summary>
    /// Integer version: percentage mode multiplies by the whole-number increase. Current 5 with "1"
    /// becomes 10, and in reverse mode 5 becomes 0.
    /// </summary>
    void DoUpgrade<T1>(
        T1 scriptableObject,
        int increase,
        System.Func<T1, int> getter,
        System.Action<T1, int> setter) where T1 : ScriptableObject
    {
        if (isPercentage == true && reversePercentage == false)
        {
            int current = getter(scriptableObject);
            int next = current + (current * increase);
            setter(scriptableObject, next);
        }
        else if (isPercentage == false && reversePercentage == true)
        {
            int current = getter(scriptableObject);
            int next = current - (current * increase);
            setter(scriptableObject, next);
        }
        else
        {
            int current = getter(scriptableObject);
            int next = current + increase;
            setter(scriptableObject, next);
        }
    }

    /// <summary>
    /// Float version: with current 4 and "0.25", percentage mode gives 5, reverse mode gives 3, and
    /// flat mode gives 4.25.
    /// </summary>
    void DoUpgrade<T1>(
        T1 scriptableObject,
        float increase,
        System.Func<T1, float> getter,
        System.Action<T1, float> setter) where T1 : ScriptableObject
    {
        if (isPercentage == true && reversePercentage == false)
        {
            float current = getter(scriptableObject);
            float next = current + (current * increase);
            setter(scriptableObject, next);
        }
        else if (isPercentage == false && reversePercentage == true)
        {
            float current = getter(scriptableObject);
            float next = current - (current * increase);
            setter(scriptableObject, next);
        }
        else
        {
            float current = getter(scriptableObject);
            float next = current + increase;
            setter(scriptableObject, next);
        }
    }

    /// <summary>
    /// Long version, with the same three branches as the int and float overloads, computed in
    /// 64-bit arithmetic.
    /// </summary>
    void DoUpgrade<T1>(
        T1 scriptableObject,
        long increase,
        System.Func<T1, long> getter,
        System.Action<T1, long> setter) where T1 : ScriptableObject
    {
        if (isPercentage == true && reversePercentage == false)
        {
            long current = getter(scriptableObject);
            long next = current + (current * increase);
            setter(scriptableObject, next);
        }
        else if (isPercentage == false && reversePercentage == true)
        {
            long current = getter(scriptableObject);
            long next = current - (current * increase);
            setter(scriptableObject, next);
        }
        else
        {
            long current = getter(scriptableObject);
            long next = current + increase;
            setter(scriptableObject, next);
        }
    }

    /// <summary>
    /// A fractional rate applied to a long: Math.Ceiling rounds the product up, so any positive
    /// rate moves the value by at least 1. With 10 and "0.25", 2.5 becomes 3, giving 13, or 7 in
    /// reverse mode. In flat mode the value is left unchanged.
    /// </summary>
    void DoUpgrade<T1>(
        T1 scriptableObject,
        double increase,
        System.Func<T1, long> getter,
        System.Action<T1, long> setter) where T1 : ScriptableObject
    {
        if (isPercentage == true && reversePercentage == false)
        {
            long current = getter(scriptableObject);
            long next = current + ((long)System.Math.Ceiling(current * increase));
            setter(scriptableObject, next);
        }
        else if (isPercentage == false && reversePercentage == true)
        {
            long current = getter(scriptableObject);
            long next = current - (long)System.Math.Ceiling(current * increase);
            setter(scriptableObject, next);
        }
        else
        {
            Debug.Log("forgot to put percentage on ore drop");
        }
    }

    /// <summary>
    /// Removes the handler added in Awake. If currentLanguage outlives this component, the event
    /// would otherwise keep calling SetDescription on it.
    /// </summary>
    void OnDestroy()
    {
        currentLanguage.LanguageChanged -= SetDescription;
    }

    /// <summary>
    /// Unity serializes enum fields by their integer value, so adding or reordering members before
    /// the end shifts the increaseWhat already saved in scenes and prefabs. The member order here
    /// differs from the case order in the switches, which has no effect on behaviour.
    /// </summary>
    public enum Upgrade
    {
        OreValue,
        OreDropped,
        OreTime,
        OreCritChance,
        OreCritMultiplier,
        GoldAmounts,
        TradeValues,
        WeaponNumber,
        WeaponDamage,
        FireRadius,
        FireChance,
        FireDuration,
        FireDamage,
        WorldSize,
        BarConversion,
        WorldMultiplier,
        ClusterSize,
        LightningChainNumber,
        LightningChainLength,
        SinkDepth,
        LazerPenetration,
        MaxAmmo,
        DroneSpeed,
        ExplodeRadius,
        FireRate,
        FireDownChainChance,
        FireSideChainChance,
        SupportMultiplier,
        SupportTickNumber,
        TickRate,
        HitRateSink,
        SpikeTicks,
        RefundChance
    }
}
