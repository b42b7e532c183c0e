/*
 * Fills a panel of stat rows for either a weapon or a world. Each display first hides the title,
 * every row and every world stat. It then shows the title in the current language and one row per
 * stat, up to the number of rows. A row's label comes from the first StatName with the matching
 * type, else from the enum name, and its value comes from the matching field of the StatisticData.
 */
using UnityEngine;
using TMPro;

public class StatsController : MonoBehaviour
{
    [SerializeField] private OrganiseStat[] stats;
    [SerializeField] private StatName[] statNames;
    [SerializeField] private StatTypes[] worldStatsToUse;
    [SerializeField] private WorldStat[] worldStats;
    [SerializeField] private LocalString[] health;
    [SerializeField] private LocalString multiplier;
    [SerializeField] private TextMeshProUGUI title;
    [SerializeField] private CurrentLanguage lang;

    /// <summary>
    /// Each type reads its value from a different part of StatisticData in StatValue, so a new type
    /// needs its own case there or it shows 0.
    /// </summary>
    public enum StatTypes
    {
        Number,
        Damage, FireRadius, FireChance, HitRateSink, SinkDepth, LazerPenetration, ExplodeRadius, SupportChance, TickNumber,
        FireDuration, FireDamage, FireDamageInterval, DownChainChance, SideChainChance,
        ChainLength, ChainNumber,
        ClusterCount,
        DroneSpeed, MaxAmmo, FireRate,
        Size, OreMultiplier
    };

    public static StatsController Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Each time the panel is enabled it starts empty until a display is asked for.
    /// </summary>
    private void OnEnable()
    {
        StopDisplaying();
    }

    public void StartDisplay(StatisticData[] statDatas, NewWeapon weapon)
    {
        StopDisplaying();
        ShowTitle(weapon.weaponName);

        // Rows and stats are paired by index, so stats beyond the last row are not shown and rows
        // beyond the last stat stay hidden.
        for (int i = 0; i < statDatas.Length && i < stats.Length; i++) {
            ShowStat(stats[i], statDatas[i]);
        }
    }

    public void StartWorldDisplay(NewWorld world)
    {
        StopDisplaying();
        ShowTitle(world.localName);

        for (int i = 0; i < worldStatsToUse.Length && i < stats.Length; i++) {
            // Only the world field is set here, so the types in worldStatsToUse are expected to be
            // the ones StatValue reads from the world: Size and OreMultiplier.
            ShowStat(stats[i], new StatisticData { statType = worldStatsToUse[i], world = world });
        }

        // Each ore multiple fills the world stat entry at the same index, up to the number of
        // entries.
        for (int i = 0; i < world.oreMultiples.Length && i < worldStats.Length; i++) {
            worldStats[i].ShowWorldValues(world.oreMultiples[i].ore, world.oreMultiples[i].multiplier, health, multiplier, lang, world);
        }
    }

    public void StopDisplaying()
    {
        title.gameObject.SetActive(false);
        foreach (var stat in stats) {
            stat.ResetStats();
            stat.gameObject.SetActive(false);
        }
        foreach (var worldStat in worldStats) {
            worldStat.StopDisplaying();
        }
    }

    private void ShowTitle(LocalString name)
    {
        title.gameObject.SetActive(true);
        Localization.AssignStringFont(lang, name, title);
    }

    private void ShowStat(OrganiseStat stat, StatisticData data)
    {
        stat.gameObject.SetActive(true);

        // For example, a Damage stat with no StatName entry of type Damage is labelled with the
        // text Damage.
        foreach (var statName in statNames) {
            if (statName.statType == data.statType) {
                stat.AssignStat(statName.name, StatValue(data));
                return;
            }
        }
        stat.AssignStat(data.statType.ToString(), StatValue(data));
    }

    /// <summary>
    /// Picks the number from the part of the data that matches the type: the weapon count, the
    /// weapon's preferences, or the fire, lightning, cluster, drone or world data.
    /// </summary>
    private float StatValue(StatisticData data)
    {
        switch (data.statType) {
            case StatTypes.Number: return data.weapon.number;

            case StatTypes.Damage: return data.weaponPref.damage;
            case StatTypes.FireRadius: return data.weaponPref.fireRadius;
            case StatTypes.FireChance: return data.weaponPref.fireChance;
            case StatTypes.HitRateSink: return data.weaponPref.hitRateSink;
            case StatTypes.SinkDepth: return data.weaponPref.sinkDepth;
            case StatTypes.LazerPenetration: return data.weaponPref.lazerPenetration;
            case StatTypes.ExplodeRadius: return data.weaponPref.explodeRadius;
            case StatTypes.SupportChance: return data.weaponPref.supportChance;
            case StatTypes.TickNumber: return data.weaponPref.tickNumber;

            case StatTypes.FireDuration: return data.fireData.fireDuration;
            case StatTypes.FireDamage: return data.fireData.fireDamage;
            case StatTypes.FireDamageInterval: return data.fireData.fireDamageInterval;
            case StatTypes.DownChainChance: return data.fireData.downChainChance;
            case StatTypes.SideChainChance: return data.fireData.sideChainChance;

            case StatTypes.ChainLength: return data.lightningData.chainLength;
            case StatTypes.ChainNumber: return data.lightningData.chainNumber;

            case StatTypes.ClusterCount: return data.clusterData.clusterCount;

            case StatTypes.DroneSpeed: return data.droneData.droneSpeed;
            case StatTypes.MaxAmmo: return data.droneData.maxAmmo;
            case StatTypes.FireRate: return data.droneData.fireRate;

            case StatTypes.Size: return data.world.size;
            case StatTypes.OreMultiplier: return data.world.oreMultiplier;
        }
        // Any type without a case gives 0.
        return 0;
    }
}
