/*
 * Builds single UI parts on a fresh GameScenes and checks what they show: the cash converter
 * button, the stats panel filled from a weapon or a world hover, and a shake. Each part is added
 * with its fields set by name through scenes.Add. The shown text is read back through Inspector
 * from the parts' TextMeshProUGUI fields. Hover parts also go through HideWhileRaised, which
 * checks that a raised button hidden and shown again returns when the pointer leaves.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
    readonly GameScenes scenes = new GameScenes(new GameAssets());
    GameAssets a => scenes.assets;

    /// <summary>
    /// Loads a LocalString asset named by its English text and gives it that text, so what the
    /// screen shows matches the string passed in.
    /// </summary>
    static LocalString Text(string english)
    {
        LocalString s = GameAssets.Asset<LocalString>(english);
        s.SetText(CurrentLanguage.Languages.English, english);
        return s;
    }

    /// <summary>
    /// Reads the text of the TextMeshProUGUI held in the named field of owner.
    /// </summary>
    static string Shown(Component owner, string field) => Inspector.Get<TextMeshProUGUI>(owner, field).text;

    // The stat lines of the upgrade screen's stats panel.
    OrganiseStat[] Lines(int count) => Enumerable.Range(0, count).Select(i => scenes.Add<OrganiseStat>(new GameObject("Stat" + i))).ToArray();

    // A raised, grown button hidden and shown again still comes back to where it began once the pointer leaves.
    static void HideWhileRaised(Component hover, System.Action enter, System.Action exit)
    {
        RectTransform block = Inspector.Get<RectTransform>(hover, "blockTransform");
        enter();
        Host.RunFrames(30);
        // After 30 frames the block sits at y 10, the offset the callers pass, to within one
        // decimal place.
        Assert.Equal(10, block.anchoredPosition.y, 1);
        // Turning the object off and on while it is raised is the case being checked.
        hover.gameObject.SetActive(false);
        hover.gameObject.SetActive(true);
        exit();
        Host.RunFrames(60);
        // After 60 frames it is back at y 0 with scale 1, both rounded to two places.
        Assert.Equal((0.0, 1.0), (System.Math.Round(block.anchoredPosition.y, 2), System.Math.Round(block.localScale.x, 2)));
    }

    [Fact]
    public void ACashButtonTradesOreForGoldWhenThereIsEnoughAndTheMachineIsFree()
    {
        FloatHolder gold = GameAssets.Asset<FloatHolder>("Gold");
        // A trade takes 10 copper and gives 5 gold times the gold multiplier 3, so one trade moves
        // copper from 25 to 15 and gives 15 gold.
        a.converter.ore = a.copper;
        a.converter.tradeValue = 10;
        a.converter.goldAmount = 5;
        a.multipliers.goldAmount = 3;
        a.copper.Value = 25;
        a.converter.converterName = Text("Copper");
        ButtonCash button = null;
        DisplayCashInfo info = null;
        Host.Build(() =>
        {
            scenes.Add<CashMachine>(new GameObject("CashMachine"), ("tradeTime", 1f));
            button = scenes.Add<ButtonCash>(new GameObject("CopperCash"), ("converter", a.converter), ("gold", gold), ("offset", 1f), ("neutral", Color.white), ("red", new Color(1, 0, 0, 1)),
                ("cashInfo", info = scenes.Add<DisplayCashInfo>(new GameObject("CashInfo"), ("convert", Text("Convert")), ("into", Text("into")), ("gold", Text("Gold")))));
        });
        Host.Frame();
        button.Hover();
        // The hover text gives the rate per ore: 5 gold over 10 copper is 0.5.
        Assert.Equal("Convert 1 Copper into 0.5Gold", Shown(info, "text"));
        // The ore image's position is kept so the test can check that it is back in place after
        // the trade.
        Transform ore = Inspector.Get<UnityEngine.UI.Image>(button, "oreImage").transform;
        Vector3 orePosition = ore.position;

        button.Press();
        button.Clicked();
        Assert.Equal(15, a.copper.Value);
        Assert.Equal(15, gold.Value);
        // The machine locks after a trade, so a second click before the 1 second tradeTime passes
        // changes nothing.
        Assert.True(CashMachine.Instance.locked);
        button.Clicked();
        Assert.Equal(15, a.copper.Value);

        // After 1.1 seconds the machine is free and the ore image is back where it began; the next
        // trade leaves 5 copper and 30 gold.
        Host.RunSeconds(1.1f);
        Assert.False(CashMachine.Instance.locked);
        Assert.Equal(orePosition, ore.position);
        button.Clicked();
        Assert.Equal(5, a.copper.Value);
        Assert.Equal(30, gold.Value);

        // With 5 copper left, below the 10 a trade needs, the click does nothing and the back
        // image turns red.
        Host.RunSeconds(1.1f);
        button.Clicked();
        Assert.Equal(5, a.copper.Value);
        Assert.Equal(30, gold.Value);
        Assert.Equal(new Color(1, 0, 0, 1), Inspector.Get<UnityEngine.UI.Image>(button, "backImage").color);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void HoveringAnArtilleryButtonShowsTheWeaponsStatsAndLeavingClearsThem()
    {
        a.pistol.weaponName = Text("Pistol");
        a.pistolData.damage = 12;
        a.pistol.number = 7;
        a.pistol.statDatas = new[]
        {
            new StatisticData { statType = StatsController.StatTypes.Damage, weaponPref = a.pistolData },
            new StatisticData { statType = StatsController.StatTypes.Number, weapon = a.pistol },
        };
        OrganiseStat[] lines = null;
        StatsController panel = null;
        ArtilleryHover hover = null;
        Host.Build(() =>
        {
            lines = Lines(3);
            panel = scenes.Add<StatsController>(new GameObject("StatsPanel"), ("stats", lines), ("statNames", new[]
            {
                new StatName { name = new[] { Text("Count") }, statType = StatsController.StatTypes.Number },
                new StatName { name = new[] { Text("Damage") }, statType = StatsController.StatTypes.Damage },
            }));
            hover = scenes.Add<ArtilleryHover>(new GameObject("PistolButton"), ("weapon", a.pistol), ("offset", 10f), ("scaleIncrease", 2f), ("transitionRate", 10f));
        });
        Host.Frame();

        hover.OnEnter();
        Assert.Equal("Pistol", Shown(panel, "title"));
        Assert.Equal(("Damage: ", "12"), (Shown(lines[0], "statNameText"), Shown(lines[0], "statText")));
        Assert.Equal(("Count: ", "7"), (Shown(lines[1], "statNameText"), Shown(lines[1], "statText")));
        // The name text uses the font the current language gives.
        Assert.Same(a.language.GetFont(a.language.language), Inspector.Get<TextMeshProUGUI>(lines[0], "statNameText").font);
        // SetStat changes only the value and keeps the label.
        lines[1].SetStat(9);
        Assert.Equal(("Count: ", "9"), (Shown(lines[1], "statNameText"), Shown(lines[1], "statText")));
        Assert.True(lines[1].gameObject.activeSelf);
        // Only two stats are set, so the third line stays hidden.
        Assert.False(lines[2].gameObject.activeSelf);

        hover.OnExit();
        // Leaving hides the title and every line and empties the value text.
        Assert.False(Inspector.Get<TextMeshProUGUI>(panel, "title").gameObject.activeSelf);
        Assert.All(lines, line => Assert.False(line.gameObject.activeSelf));
        Assert.Equal("", Shown(lines[0], "statText"));
        // The button was made with offset 10, the height HideWhileRaised expects.
        HideWhileRaised(hover, hover.OnEnter, hover.OnExit);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void HoveringAWorldShowsItsSizeMultiplierAndOresAtItsPrestige()
    {
        a.world.localName = Text("Dirt");
        // Size 6 and multiplier 2 fill the two stat lines; the ore row is filled from the world's
        // one ore multiple for copper.
        a.world.size = 6;
        a.world.oreMultiplier = 2;
        a.world.startHealth = 3;
        a.world.currentPrestige = 1;
        a.world.oreMultiples = new[] { new SingleOreMultiple { ore = a.copper, multiplier = 2 } };
        a.copper.oreHealth = 2;
        OrganiseStat[] lines = null;
        StatsController panel = null;
        WorldStat oreRow = null;
        WorldHover hover = null;
        Host.Build(() =>
        {
            oreRow = scenes.Add<WorldStat>(new GameObject("OreRow"));
            lines = Lines(2);
            panel = scenes.Add<StatsController>(new GameObject("StatsPanel"), ("stats", lines),
                ("statNames", new[]
                {
                    new StatName { name = new[] { Text("Size") }, statType = StatsController.StatTypes.Size },
                    new StatName { name = new[] { Text("Multiplier") }, statType = StatsController.StatTypes.OreMultiplier },
                }),
                ("worldStatsToUse", new[] { StatsController.StatTypes.Size, StatsController.StatTypes.OreMultiplier }),
                ("worldStats", new[] { oreRow }), ("health", new[] { Text("Health") }), ("multiplier", Text("Ore")));
            hover = scenes.Add<WorldHover>(new GameObject("DirtButton"), ("world", a.world), ("offset", 10f), ("scaleIncrease", 2f), ("transitionRate", 10f));
        });
        Host.Frame();

        hover.OnEnter();
        Assert.Equal("Dirt", Shown(panel, "title"));
        Assert.Equal(("Size: ", "6"), (Shown(lines[0], "statNameText"), Shown(lines[0], "statText")));
        Assert.Equal(("Multiplier: ", "2"), (Shown(lines[1], "statNameText"), Shown(lines[1], "statText")));
        Assert.Equal("15", Shown(oreRow, "oreHealthNumText"));   // (ore health 2 + world 3) x 3^prestige
        // The ore multiplier is shown with an X before it.
        Assert.Equal("X6", Shown(oreRow, "oreMultiplierNumText"));

        hover.OnExit();
        // Leaving empties the ore row's health text.
        Assert.Equal("", Shown(oreRow, "oreHealthNumText"));
        a.currentWorld.worldSelected = CurrentWorld.Worlds.Stone;   // a chosen world stays down
        HideWhileRaised(hover, hover.OnEnter, hover.OnExit);

        // ShakeScript is added after the first Build and gets a frame before StartShake.
        ShakeScript shake = scenes.Add<ShakeScript>(new GameObject("MapDescription"), ("shakeSpeed", 40f));
        Host.Frame();
        shake.StartShake();
        Host.RunFrames(5);   // 0.1 s into its 0.4 s, at the top of a swing: still turned over 11 degrees
        // rotation is a quaternion, so its z is the sine of half the turn about z, not an angle in
        // degrees.
        Assert.True(Inspector.Get<Transform>(shake, "trans").rotation.z > 0.1f);
        Assert.Empty(Host.Exceptions);
    }
}
