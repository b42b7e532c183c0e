/*
 * Tests of the game's economy scripts, run against the stub host. Each test builds objects through
 * GameScenes and Host.Build, with their serialized fields set by Inspector. It then runs frames or
 * calls the scripts' click handlers and checks FloatHolder values, shown texts and, often, that
 * Host.Exceptions stayed empty. The GameAssets in field a is shared by a test's helpers and
 * asserts. The Furnace helper fills the gold, furnace and stats fields, so a furnace test must
 * call it before reading them.
 */
using System.Linq;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Achievement = Steamworks.Data.Achievement;

// Jobs 18, 19, 21, 23, 25, 26 and job 12's prestige cube: furnaces, crafting, passive collection, ore displays, sound, achievements.
public class EconomyTests : GameTest
{
    readonly GameAssets a = new GameAssets();

    /// <summary>
    /// Gives the label the same English text as its asset name, so expected strings such as "Copper
    /// Furnace" can be written straight from these names.
    /// </summary>
    static LocalString Text(string english)
    {
        LocalString s = GameAssets.Asset<LocalString>(english);
        s.SetText(CurrentLanguage.Languages.English, english);
        return s;
    }

    /// <summary>
    /// Reads the text of the TextMeshProUGUI held in owner's serialized field of that name.
    /// </summary>
    static string Shown(Component owner, string field) => Inspector.Get<TextMeshProUGUI>(owner, field).text;
    /// <summary>
    /// Builds one price entry per ore, each with increment 2. In the furnace test, a batch price of
    /// 10 shows as 20 after one purchase.
    /// </summary>
    static Price Cost(params (FloatHolder ore, long price)[] entries)
        => new Price { entries = entries.Select(e => new PriceEntry { ore = e.ore, price = e.price, increment = 2 }).ToList() };

    /// <summary>
    /// Every holder made here shares a.multipliers and has a bar conversion of 1 until a test
    /// changes it.
    /// </summary>
    FloatHolder Holder(string name, double value) => Inspector.Set(GameAssets.Asset<FloatHolder>(name), ("Value", value), ("barConversion", 1L), ("multipliers", a.multipliers));

    /// <summary>
    /// The asset is named after the holder it fills plus "Factory" and is unlocked, with the given
    /// process speed and batch size.
    /// </summary>
    static T Factory<T>(FloatHolder made, float speed, long batch) where T : FactoryData
        => Inspector.Set(GameAssets.Asset<T>(made.name + "Factory"), ("unlocked", true), ("substanceCreated", made), ("processSpeed", speed), ("batchNumber", batch));

    /// <summary>
    /// Set by Furnace and read by the tests after it returns.
    /// </summary>
    FloatHolder gold;
    FactoryData furnace;
    FurnaceStat[] stats;

    // A copper furnace (100 fill a second, 2 ore a batch) whose upgrades cost gold, its panel and its stats lines.
    FactoryUIReact Furnace(double goldHeld, int maxUpgrades)
    {
        GameScenes scenes = GameScenes.Start(a);
        gold = Holder("Gold", goldHeld);
        furnace = Inspector.Set(Factory<FactoryData>(a.copper, 100, 2), ("batchPrice", Cost((gold, 10))), ("SpeedPrice", Cost((gold, 20))),
            ("batchIncrease", 2L), ("speedIncrease", 2f), ("maxBatch", maxUpgrades), ("maxSpeed", maxUpgrades));
        // The Furnaces boot object gets this furnace as its only one.
        Inspector.Set(scenes.BootObject<Furnaces>(), ("furnacesData", new[] { furnace }));
        a.copper.valueName = Text("Copper");
        FactoryUIReact panel = null;
        // All of the panel's parts are added inside one Build, so none of them wakes before every
        // field on the panel and on its stat lines is set.
        Host.Build(() => panel = scenes.Add<FactoryUIReact>(new GameObject("FurnacePanel"), ("factoryData", furnace),
            ("batchPrice", scenes.Add<SinglePrice>(new GameObject("BatchPrice"))), ("speedPrice", scenes.Add<SinglePrice>(new GameObject("SpeedPrice"))),
            ("cogScript", scenes.Add<CogScript>(new GameObject("Cog"))),
            ("furnaceStats", scenes.Add<FurnaceStatController>(new GameObject("FurnaceStats"), ("furnace", Text("Furnace")), ("statsToUse", System.Enum.GetValues<FurnaceStatController.FactoryStats>()),
                ("furnaceStat", stats = Enumerable.Range(0, 3).Select(i => scenes.Add<FurnaceStat>(new GameObject("Stat" + i), ("textBoxes", new[] { new GameObject("Text").AddComponent<TextMeshProUGUI>() }))).ToArray())))));
        return panel;
    }

    [Fact]
    public void AFurnaceSmeltsItsBatchOfOreIntoBarsAndItsPanelBuysBatchAndSpeedPausesAndShowsStats()
    {
        // 100 gold, and at most 3 batch and 3 speed upgrades.
        FactoryUIReact panel = Furnace(100, 3);
        (a.copper.barConversion, a.multipliers.barConversion) = (3, 2);
        (a.copper.Value, a.copper.amountToCreate) = (0, 5);

        Host.Frame();
        // One frame smelts one batch. The numbers fit 2 ore at 3 × 2 bars each (2 × 3 × 2 = 12),
        // leaving 5 − 2 = 3 ore.
        Assert.Equal((12.0, 3.0), (a.copper.Value, a.copper.amountToCreate));
        Assert.Equal("3", Shown(panel, "amountToCreate"));
        // The first PauseClicked stops smelting, so two seconds change nothing. The call on the
        // next block starts it again.
        panel.PauseClicked();
        Host.RunSeconds(2);
        Assert.Equal((12.0, 3.0), (a.copper.Value, a.copper.amountToCreate));

        panel.PauseClicked();
        panel.UpgradeBatchSize();
        panel.UpgradeSpeed();
        // The numbers fit a batch of 2 + 2 = 4, a speed of 100 × 2 = 200, and gold of 100 − 10 −
        // 20 = 70.
        Assert.Equal((4L, 200f, 70.0), (furnace.batchNumber, furnace.processSpeed, gold.Value));
        Assert.Equal("20", Shown(Inspector.Get<SinglePrice>(panel, "batchPrice"), "textMesh"));
        // The 3 ore left all go in one batch of up to 4: 12 + 3 × 3 × 2 = 30.
        Assert.True(Host.RunUntil(() => a.copper.amountToCreate == 0, 40));
        Assert.Equal(30, a.copper.Value);

        panel.UpdateFurnaceStats();
        // The title joins the ore's label and the "Furnace" label.
        Assert.Equal("Copper Furnace", Shown(Inspector.Get<FurnaceStatController>(panel, "furnaceStats"), "title"));
        Assert.Equal(new[] { "120", "4", "3" }, stats.Select(s => Inspector.Get<TextMeshProUGUI[]>(s, "textBoxes")[0].text));
        // Each stat line's object ends up inactive, not just emptied.
        panel.StopFurnaceStats();
        Assert.All(stats, s => Assert.False(s.gameObject.activeSelf));
        // Exceptions thrown in frames are collected rather than failing the test, so this assert
        // catches them.
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ABatchUpgradeBuysNothingUnaffordableOrPastItsMaxAndTheLastOneSmeltsAllTheOreAtOnce()
    {
        // 5 gold is under the first batch price of 10, and only one batch upgrade is allowed.
        FactoryUIReact panel = Furnace(5, 1);
        Host.Frame();

        panel.UpgradeBatchSize();
        // Nothing is bought and the gold is untouched.
        Assert.Equal((0, 2L, 5.0), (furnace.batchBought, furnace.batchNumber, gold.Value));
        gold.Value = 100;
        panel.UpgradeBatchSize();
        panel.UpgradeBatchSize();
        // Only one purchase went through, since the second call is past maxBatch 1: 100 − 10 = 90,
        // and the batch is 2 + 2 = 4.
        Assert.Equal((1, 4L, 90.0), (furnace.batchBought, furnace.batchNumber, gold.Value));

        (a.copper.Value, a.copper.amountToCreate) = (0, 10);
        // Ten ore take three batches of 4 at most, so 60 frames leave room to spare.
        Assert.True(Host.RunUntil(() => a.copper.amountToCreate == 0, 60));
        Assert.Equal(10, a.copper.Value);
    }

    [Fact]
    public void APrestigeCubesCollectorMinesRawOreAtTheCubeMultiplierForTheFurnace()
    {
        GameScenes scenes = GameScenes.Start(a);
        MinerData miner = Factory<MinerData>(a.iron, 0, 0);
        // One cube is assigned, with a start batch of 2, a multiple of 3, and the shared cube
        // multiplier set to 1 below.
        Inspector.Set(miner, ("cubesAssigned", 1), ("cubeStartBatch", 2), ("cubeStartSpeed", 100f), ("cubeMultiple", 3), ("cubesMultiplier", a.cubeMultiplier));
        (a.cubeMultiplier.Value, a.iron.amountToCreate) = (1, 0);
        Inspector.Set(scenes.BootObject<Furnaces>(), ("collectors", new FactoryData[] { miner }), ("miners", new[] { miner }));
        Furnaces.instance.SetCollectors();
        // The expected batch of 6 fits the start batch 2 times the multiple 3, and the speed is
        // the cube start speed.
        Assert.Equal((6L, 100f, 2L), (miner.batchNumber, miner.processSpeed, a.iron.prestigeOreBonus));

        Host.Frame();
        // The collector adds its batch of raw ore to iron's amountToCreate, the queue a furnace
        // smelts from, not to iron's Value.
        Assert.Equal(6, a.iron.amountToCreate);
        // The next batch brings the queue to 6 + 6 = 12.
        Assert.True(Host.RunUntil(() => a.iron.amountToCreate == 12, 60));
    }

    // A gear crafter: 2 copper and 1 iron a gear, in amounts of 1, 5 or 10; the furnaces make what it orders.
    ItemCrafterCraft Crafter(double copper, double iron, out CrafterData gears)
    {
        GameScenes scenes = GameScenes.Start(a);
        (a.copper.Value, a.iron.Value) = (copper, iron);
        // Gears cost 2 copper and 1 iron each, and the crafter makes up to 10 a frame at speed
        // 100.
        CrafterData data = gears = Inspector.Set(Factory<CrafterData>(Holder("Gears", 0), 100, 10), ("craftPrice", Cost((a.copper, 2), (a.iron, 1))),
            ("amounts", new long[] { 1, 5, 10 }), ("unlockedBatching", true));
        Inspector.Set(scenes.BootObject<Furnaces>(), ("crafters", new FactoryData[] { gears }));
        ItemCrafterCraft crafter = null;
        // The price display gets three SinglePrice slots, enough for both ores.
        Host.Build(() => crafter = scenes.Add<ItemCrafterCraft>(new GameObject("GearCrafter"), ("crafter", data), ("craftPrice",
            scenes.Add<PriceDisplayScript>(new GameObject("GearPrice"), ("singlePrices", Enumerable.Range(0, 3).Select(i => scenes.Add<SinglePrice>(new GameObject("Price" + i))).ToArray())))));
        return crafter;
    }

    [Fact]
    public void TheCrafterPaysOreForTheChosenAmountAndTheFurnacesMakeIt()
    {
        ItemCrafterCraft crafter = Crafter(12, 7, out CrafterData gears);
        FloatHolder made = gears.substanceCreated;
        SinglePrice[] prices = Inspector.Get<SinglePrice[]>(Inspector.Get<PriceDisplayScript>(crafter, "craftPrice"), "singlePrices");
        Assert.Equal("1", Shown(crafter, "craftAmountText"));

        // The amount goes from 1 to 5. The prices fit 5 × 2 copper = 10 and 5 × 1 iron = 5.
        crafter.IncreaseCraftAmount();
        Assert.Equal(("5", "10", "5"), (Shown(crafter, "craftAmountText"), Shown(prices[0], "textMesh"), Shown(prices[2], "textMesh")));
        crafter.CraftClicked();
        // 12 − 10 = 2 copper and 7 − 5 = 2 iron; the 5 gears wait in the queue.
        Assert.Equal((2.0, 2.0, 5.0), (a.copper.Value, a.iron.Value, made.amountToCreate));
        Host.Frame();
        // The batch of 10 covers all 5 in one frame.
        Assert.Equal((5.0, 0.0), (made.Value, made.amountToCreate));

        // 2 copper is under the 10 that 5 gears need, so nothing is paid or queued.
        crafter.CraftClicked();
        Assert.Equal((2.0, 2.0, 5.0), (a.copper.Value, a.iron.Value, made.Value));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void MaxCraftsWhatTheScarcestOreAffordsUpToTheLargestAmountAndNoBatchUnderTwo()
    {
        ItemCrafterCraft crafter = Crafter(14, 9, out CrafterData gears);

        // Copper affords 14 / 2 = 7 and iron 9 / 1 = 9, so Max picks the smaller, 7.
        crafter.Max();
        Assert.Equal(("7", true), (Shown(crafter, "craftAmountText"), gears.currentlyMax));
        crafter.CraftClicked();
        // 14 − 14 = 0 copper and 9 − 7 = 2 iron.
        Assert.Equal((0.0, 2.0, 7.0), (a.copper.Value, a.iron.Value, gears.substanceCreated.amountToCreate));

        (a.copper.Value, a.iron.Value) = (2, 1);
        // Only one gear is affordable; the test expects it not flagged as max, with craftAmount 0,
        // the place of 1 in amounts.
        crafter.Max();
        Assert.Equal(("1", false, 0L), (Shown(crafter, "craftAmountText"), gears.currentlyMax, gears.craftAmount));
        (a.copper.Value, a.iron.Value) = (100, 100);
        // Copper affords 50 and iron 100, but the largest amount, 10, caps it; craftAmount 2 is
        // the place of 10 in amounts.
        crafter.Max();
        Assert.Equal(("10", false, 2L), (Shown(crafter, "craftAmountText"), gears.currentlyMax, gears.craftAmount));
    }

    [Fact]
    public void OnTheUpgradeScreenEachUnlockedOreIsCollectedOnItsTimerAndItsBarFills()
    {
        var boot = new GameScenes(a);
        for (int i = 0; i < 2; i++)   // the scene that holds it loaded a second time: one collector stays
            Host.Build(() => boot.Add<OreCollectScript>(new GameObject("OreCollector"), ("ores", a.ores), ("defaultOreTime", 2f), ("upgradeScene", GameScenes.UpgradesScene)));
        // The collector survives the move to the upgrade scene along with the assets set below.
        GameScenes scenes = Program.ToUpgrades(a);
        (a.copper.unlocked, a.copper.oreCollection, a.multipliers.oreTime) = (true, 3, 2);
        AutoCollectorDisplay bar = null;
        Host.Build(() => bar = scenes.Add<AutoCollectorDisplay>(new GameObject("CopperBar"), ("ore", a.copper)));

        double before = a.copper.Value;
        // Copper is unlocked with a collection of 3 per tick; iron is not.
        Assert.True(Host.RunUntil(() => a.copper.Value > before, 110));
        Assert.Equal(before + 3, a.copper.Value);
        // About half of the next tick's time later, the bar is checked to one decimal place.
        Host.RunFrames(25);
        Assert.Equal(0.5f, Inspector.Get<Slider>(bar, "barSlider").value, 1);
        // The second tick adds another 3.
        Assert.True(Host.RunUntil(() => a.copper.Value == before + 6, 30));
        // Iron, not unlocked by this test, must gain nothing.
        Assert.Equal(0, a.iron.Value);
    }

    [Fact]
    public void GainedOreFillsAFreeDisplayValuesShowInLettersAndAWorldShowsItsMultipliersAtItsPrestige()
    {
        var scenes = new GameScenes(a);
        a.iron.unlocked = false;
        a.world.currentPrestige = 1;
        a.world.oreMultiples = new[] { new SingleOreMultiple { ore = a.copper, multiplier = 2 }, new SingleOreMultiple { ore = a.iron, multiplier = 3 } };
        DisplayOre[] displays = null;
        MultiplierDisplay[] multipliers = null;
        (OreValueScript ironValue, MultiplesPanel multiples) = (null, null);
        Host.Build(() =>
        {
            displays = new[] { 0, 1, 2 }.Select(i => scenes.Add<DisplayOre>(new GameObject("Gained" + i))).ToArray();
            // Three displays and two ores, so one display should stay unused.
            scenes.Add<OreManager>(new GameObject("OreManager"), ("oreDisplays", displays), ("allOres", a.ores));
            ironValue = scenes.Add<OreValueScript>(new GameObject("IronValue"), ("ore", a.iron), ("materialShow", GameAssets.Asset<MaterialShow>("MaterialShow")));
            multipliers = new[] { 0, 1 }.Select(i => scenes.Add<MultiplierDisplay>(new GameObject("Multiplier" + i))).ToArray();
            multiples = scenes.Add<MultiplesPanel>(new GameObject("Multiples"), ("multiplierDisplays", multipliers), ("panelTrans", 5f));
        });
        // The iron value display starts hidden while iron is locked.
        Assert.False(ironValue.gameObject.activeSelf);

        a.iron.ChangeValue(2);
        a.copper.ChangeValue(50000);
        Host.Frame();
        // The numbers fit the gains times the shown multipliers, x6 and x9: 50000 × 6 = 300K and 2
        // × 9 = 18. The third display is left without text.
        Assert.Equal(new[] { "300K", "18", null }, displays.Select(d => Inspector.Get<TextMeshProUGUI>(d, "oreText").text));

        // Passing a value shows the hidden display and writes the value with a letter suffix.
        a.iron.ValueChanged(2500000);
        Assert.True(ironValue.gameObject.activeSelf);
        Assert.Equal("2.5M", Shown(ironValue, "textBox"));
        a.iron.ValueChanged(3e24);
        Assert.Equal("3Sp", Shown(ironValue, "textBox"));
        a.iron.ValueChanged(3e27);
        Assert.Equal("3.003Oc", Shown(ironValue, "textBox"));

        multiples.WorldHoveredOver(a.world);
        // The panel's multiplier lines may appear over several frames, so the test waits up to 60.
        Assert.True(Host.RunUntil(() => multipliers[1].gameObject.activeSelf, 60));
        Assert.Equal(new[] { "x6", "x9" }, multipliers.Select(m => Shown(m, "multiplierNumber")));
        multiples.DeactivatePanels();
        Assert.False(Inspector.Get<RectTransform>(multiples, "panel").gameObject.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ASoundGetsItsOwnSourceAtTheEffectVolumeWithinItsGroupsLimitAndALoopPlaysUntilStopped()
    {
        var scenes = new GameScenes(a);
        AudioClip hit = new AudioClip(), hum = new AudioClip();
        // Every sound's volume is scaled by this effect volume.
        scenes.effectVolume.Value = 0.5f;
        var loop = new LoopSound { loopClip = hum, volume = 0.8f, startDelay = 0.5f };
        SoundManager sounds = null;
        Host.Build(() => sounds = scenes.Add<SoundManager>(new GameObject("SoundManager"),
            ("sounds", new[] { new Sound { audioClip = hit, volume = 0.6f, pitch = 1, group = MixerGroup.Group.BlocksHit } }),
            ("loopSounds", new[] { loop }), ("groups", new[] { new MixerGroup { group = MixerGroup.Group.BlocksHit, soundThreshold = 1 } })));

        SoundManager.instance.PlaySound(hit);
        // The BlocksHit group allows one sound at a time, so the second call makes no second
        // source.
        SoundManager.instance.PlaySound(hit);
        AudioSource source = sounds.GetComponents<AudioSource>().Single();
        // 0.6 × 0.5 = 0.3.
        Assert.Equal((0.3f, 1f), (source.volume, source.pitch));
        // After a frame the clip's source is gone. The clip is not in the sounds list, so playing
        // it adds none.
        Host.Frame();
        SoundManager.instance.PlaySound(hum);
        SoundManager.instance.PlaySound(hum, 0.1f);
        Assert.Empty(sounds.GetComponents<AudioSource>());

        SoundManager.instance.PlayLoop(hum);
        // The loop waits its 0.5-second start delay: not playing at 0.3 seconds, playing at 0.6.
        Host.RunSeconds(0.3f);
        Assert.False(loop.source.isPlaying);
        Host.RunSeconds(0.3f);
        Assert.True(loop.source.isPlaying && loop.source.loop);
        Assert.Single(sounds.GetComponents<AudioSource>());
        // 0.8 × 0.5 = 0.4.
        Assert.Equal(0.4f, loop.source.volume);
        SoundManager.instance.StopLoop(hum);
        Host.Frame();
        Assert.False(loop.isPlaying);
        // The stopped loop's source is destroyed, and a destroyed object compares equal to null.
        Assert.True(loop.source == null);

        // A slowed sound keeps its source till its end; a reset frees the sources and their places in the group.
        typeof(AudioClip).GetProperty("length").SetValue(hit, 1f);
        // The 1.5-second run is longer than the clip's 1 second, so the source still playing shows
        // the slowing stretched its time.
        SoundManager.instance.PlaySound(hit, -0.5f);
        Host.RunSeconds(1.5f);
        Assert.True(sounds.GetComponents<AudioSource>().Single().isPlaying);
        // After the reset, the group has a free place, so the next PlaySound gets a source again.
        SoundManager.instance.OnReset();
        Host.Frame();
        Assert.Empty(sounds.GetComponents<AudioSource>());
        SoundManager.instance.PlaySound(hit);
        Assert.Single(sounds.GetComponents<AudioSource>());
    }

    [Fact]
    public void TheMineHasTheWorldsMusicAndTheUpgradeScreenItsOwn()
    {
        (a.world.mineMusic, a.world.worldVol) = (new AudioClip(), 0.5f);
        GameScenes scenes = Program.EnterMine(a);
        AudioSource music = Inspector.Get<AudioSource>(Object.FindFirstObjectByType<MusicManager>(), "audioSource");
        Assert.Equal(a.world.mineMusic, music.clip);
        // The music fades to the world's volume rather than starting at it.
        Assert.True(Host.RunUntil(() => music.volume == 0.5f, 100));

        scenes.runBlocks.UpgradesClicked();
        // Waits until the upgrade scene's music replaces the mine's.
        Program.Wait(() => music.clip != a.world.mineMusic, "the upgrade music");
        Assert.Equal(a.blankClip, music.clip);
        Assert.True(Host.RunUntil(() => music.volume == 1, 100));
    }

    [Fact]
    public void BreakingADirtBlockUnlocksItsSteamAchievementAndTheClearerClearsIt()
    {
        foreach (Achievement achievement in SteamUserStats.Achievements) achievement.Clear();
        foreach (Cube cube in a.world.startSpawnZone.SelectMany(z => z.cubes)) cube.spawnZoneChance = 0;
        GameScenes scenes = Program.EnterMine(a);
        Assert.True(SteamClient.IsValid);
        // 100 damage to the block at (1, 0, 1) should break it in one hit and count one broken
        // block.
        BlockManager.Instance.GetBlock(new Vector3Int(1, 0, 1)).GetComponent<BlockHealth>().TakeDamage(100);
        Assert.True(AchievementsScript.IsThisAchievementUnlocked("Eat Dirt"));
        Assert.Equal(1, a.blocksBroken.Value);

        // The clearer resets both the Steam achievement and the broken-block count.
        scenes.Add<AchievementClearer>(new GameObject("ClearAchievements")).ClearAchievements();
        Assert.False(new Achievement("Eat Dirt").State);
        Assert.Equal(0, a.blocksBroken.Value);
    }

    [Fact]
    public void EmptyingTheCubeAtFullSizeWinsAPrestigeCube()
    {
        // Achievement state lives in SteamUserStats, not in GameAssets, so it is cleared before
        // the run.
        new Achievement("You Get A Cube").Clear();
        var assets = new GameAssets(3);
        assets.world.maxSize = 3;
        Program.RunResult result = Program.Run(assets, bomb: false);
        // A cube of size 3 holds 3 × 3 × 3 = 27 blocks, and at maxSize 3 it does not grow.
        Assert.Equal((27, 3), (result.blocksBroken, result.cubeSizeAfter));
        Assert.Equal((1, 1, 1), (assets.world.maxPrestige, assets.cubesUnlocked.Value, assets.cubeMultiplier.Value));
        Assert.True(assets.world.prestigeUnlocked);
        Assert.True(AchievementsScript.IsThisAchievementUnlocked("You Get A Cube"));
        Assert.Empty(Host.Exceptions);
    }
}
