/*
 * Moves spawn chance from empty cubes to cubes holding one chosen ore across the spawn zones of a
 * world, and keeps the upgrade's description in the current language. WhenBought first collects
 * the zones that qualify, resets the current world only if any did, and then shifts the chances by
 * increase. The description is written in Awake, rewritten on each LanguageChanged event and
 * unsubscribed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class IncreaseOreSpawn : MonoBehaviour
{

    [SerializeField] CurrentLanguage language;

    [SerializeField] LocalString worldName, oreName, spawnChance, increaseText, inText, byText;

    [SerializeField] FloatHolder ore;
    [SerializeField] NewWorld world;
    [SerializeField] float increase;
    [SerializeField] CurrentWorld current;

    UpgradePrice upgradePrice;

    void Awake()
    {
        upgradePrice = GetComponent<UpgradePrice>();
        SetDescription(language.language);

        language.LanguageChanged += SetDescription;
    }

    void SetDescription(CurrentLanguage.Languages language)
    {
        switch (language)
        {
            case CurrentLanguage.Languages.Japanese:
                // Increase is a fraction shown as a percentage, so 0.05 displays as "+5%"; the
                // Japanese and Chinese cases omit the spaces between words that the default case
                // adds.
                upgradePrice.description = increaseText.GetText(language) + worldName.GetText(language) + oreName.GetText(language) + spawnChance.GetText(language) + " +" + (increase * 100).ToString() + "%";
                break;

            case CurrentLanguage.Languages.SimplifiedChinese:
                upgradePrice.description = increaseText.GetText(language) + worldName.GetText(language) + oreName.GetText(language) + spawnChance.GetText(language) + " +" + (increase * 100).ToString() + "%";
                break;
            case CurrentLanguage.Languages.TraditionalChinese:
                upgradePrice.description = increaseText.GetText(language) + worldName.GetText(language) + oreName.GetText(language) + spawnChance.GetText(language) + " +" + (increase * 100).ToString() + "%";
                break;
            default:
                upgradePrice.description = increaseText.GetText(language) + " " + worldName.GetText(language) + " " + oreName.GetText(language) + " " + spawnChance.GetText(language) + " +" + (increase * 100).ToString() + "%";
                break;
        }
    }

    public void WhenBought()
    {
        List<SpawnZone> spawnZones = new List<SpawnZone>();

        foreach (SpawnZone spawnZone in world.spawnZones)
        {
            // Each of these ends up holding the last cube of its kind met in the zone's cube
            // order, or null if the zone has none.
            Cube empty = null, otherOre = null, currentOre = null;

            foreach (Cube cube in spawnZone.cubes)
            {
                if (cube.ore == null)
                {
                    empty = cube;
                }
                else if (cube.ore.id != ore.id)
                {
                    otherOre = cube;
                }
                else if (cube.ore.id == ore.id)
                {
                    currentOre = cube;
                }
            }

            // A zone holding only the chosen ore and empty space qualifies while its empty cube
            // has more than 0.01 chance and can still give up a full increase.
            if (empty != null && empty.spawnZoneChance > 0.01 && currentOre != null && otherOre == null && empty.spawnZoneChance >= increase)
            {
                spawnZones.Add(spawnZone);
            }

            // A zone that also holds another ore qualifies only while the chosen ore's cube is
            // below 0.5; this condition needs otherOre and the first forbids it, so no zone is
            // added twice.
            if (empty != null && otherOre != null && currentOre != null && currentOre.spawnZoneChance < 0.5f && empty.spawnZoneChance >= increase)
            {
                spawnZones.Add(spawnZone);
            }
        }

        if (spawnZones.Count == 0)
        {
            Debug.Log(world.name + " is already maxed out for " + ore.name + ", or doesn't have that ore");
            return;
        }

        // The reset happens before any chance changes and is skipped when no zone qualified.
        current.ResetWorld();

        foreach (SpawnZone zone in spawnZones)
        {
            foreach (Cube cube in zone.cubes)
            {
                // Every empty cube in a chosen zone loses increase and every cube of the chosen
                // ore gains it: with an increase of 0.05, chances of 0.3 and 0.2 become 0.25 and
                // 0.25, while cubes of other ores keep theirs.
                if (cube.ore == null)
                {
                    cube.spawnZoneChance -= increase;
                }
                else if (cube.ore.id == ore.id)
                {
                    cube.spawnZoneChance += increase;
                }
            }
        }
    }

    void OnDestroy()
    {
        language.LanguageChanged -= SetDescription;
    }
}
