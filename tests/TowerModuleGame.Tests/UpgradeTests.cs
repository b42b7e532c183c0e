/*
 * Builds upgrade-screen parts one at a time on a booted GameScenes and drives them by calling
 * their click and hover methods directly. Each test then checks ore, multipliers, saved upgrade
 * counts and what is shown. The class fields give every upgrade a common grid: grid and
 * posToUpgrade map positions to upgrades, and lines and lineParent take the lines drawn between
 * them. SaveManager.instance holds the bought counts by position. Upgrade builds one grid cell
 * from AssignHashVectors, UpgradeClick, ButtonPrice and UpgradePrice. Part and Effect add effect
 * components with every unset LocalString filled in.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

// Jobs 13-15, 17, 22, 24, 27, 28: upgrades and their pop-up, locks, equipping, prestige, the upgrade camera, tips, menus.
public class UpgradeTests : GameTest
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own assets and grid.
    /// </summary>
    readonly GameScenes scenes = new GameScenes(new GameAssets());
    GameAssets a => scenes.assets;
    /// <summary>
    /// grid holds the positions of the upgrades and lines the positions where lines are drawn;
    /// every Upgrade a test builds shares both.
    /// </summary>
    readonly HashVectors grid = New<HashVectors>(), lines = New<HashVectors>();
    readonly PosToObj posToUpgrade = New<PosToObj>();
    readonly GameObjectParent lineParent = New<GameObjectParent>();

    /// <summary>
    /// Boots the game and runs a frame before any test body, which then reads SaveManager.instance;
    /// lineParent gets the object that drawn lines go under.
    /// </summary>
    public UpgradeTests() { Host.Build(scenes.BuildBoot); Host.Frame(); lineParent.Value = new GameObject("Lines"); }

    // Builds as a scene does: the objects wake once their fields are set.
    static T Build<T>(System.Func<T> make) { T made = default; Host.Build(() => made = make()); return made; }
    /// <summary>
    /// Loads an asset named after its type.
    /// </summary>
    static T New<T>() where T : ScriptableObject => GameAssets.Asset<T>(typeof(T).Name);
    static LocalString Text(string s) { var t = New<LocalString>(); t.SetText(CurrentLanguage.Languages.English, s); return t; }
    static string Shown(Component c, string field) => Inspector.Get<TextMeshProUGUI>(c, field).text;
    static GameObject Child(Component c, string field) => Inspector.Get<GameObject>(c, field);
    /// <summary>
    /// Checks which state plays on the first layer of the object's Animator.
    /// </summary>
    static bool Playing(Component c, string state) => c.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
    /// <summary>
    /// A one-entry price with increment 2. The pop-up test sees a price of 10 become 20 after one
    /// purchase, and the first buy test spends 10 and then 20.
    /// </summary>
    static Price Cost(FloatHolder ore, long price, bool isOre = false)
        => new Price { isOre = isOre, entries = new List<PriceEntry> { new PriceEntry { ore = ore, price = price, increment = 2 } } };

    // A part as the inspector holds it: the fields given, and a text for each LocalString left empty.
    T Part<T>(GameObject go, params (string, object)[] fields) where T : Component => scenes.Add<T>(go, fields.Concat(typeof(T)
        .GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
        .Where(f => f.FieldType == typeof(LocalString) && fields.All(p => p.Item1 != f.Name)).Select(f => (f.Name, (object)Text(f.Name)))).ToArray());

    /// <summary>
    /// Adds an UpgradePrice to a new object named after the effect type before the effect itself;
    /// the language check later reads the description from that UpgradePrice.
    /// </summary>
    T Effect<T>(params (string, object)[] fields) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        scenes.Add<UpgradePrice>(go);
        return Part<T>(go, fields);
    }

    // One upgrade of the grid as the upgrade screen holds it: its button, place, pop-up and click feedback.
    ButtonPrice Upgrade(float x, bool open, int max, Price price, params UnlockedClass[] needs)
    {
        // The x position places the cell on the grid: x 0 is saved under Vector2.zero and x 1
        // under Vector2.right.
        var go = new GameObject("Upgrade" + x);
        go.transform.position = new Vector3(x, 0);
        // startUnlocked decides whether the cell starts shown; a closed cell is shown when its
        // neighbour is bought.
        var assign = scenes.Add<AssignHashVectors>(go, ("upgradePos", grid), ("posToUpgrade", posToUpgrade), ("startUnlocked", open), ("parent", lineParent), ("linesHash", lines));
        // The animator states are named Bought, Complete and Denied and are checked through
        // Playing.
        var click = scenes.Add<UpgradeClick>(go, ("animator", go.AddComponent<Animator>()), ("boughtAnim", "Bought"), ("completedAnim", "Complete"), ("cannotBuyAnim", "Denied"));
        var button = scenes.Add<ButtonPrice>(go, ("price", price), ("maxUpgrade", max), ("assign", assign), ("upgradeClick", click),
            ("itemsThatNeedUnlocked", needs), ("debuggingUpgrades", New<BoolHolder>()), ("upgradesUnlocked", a.upgradesUnlocked));
        // A purchase's unlock event opens the next upgrades on the grid.
        button.unlock.AddListener(assign.UnlockNextUpgrade);
        // Every cell gets the same lock text, shown while something it needs is still locked.
        scenes.Add<UpgradePrice>(go, ("buttonPrice", button), ("activePop", New<BoolHolder>()), ("popUpTimer", 0.1f),
            ("lockTypes", new[] { new LockType { textAttached = Text("Find iron first") } }));
        return button;
    }

    PriceDisplayScript Prices(out SinglePrice[] prices)
    {
        // Three price lines; a one-entry price is expected on the middle one only.
        prices = Enumerable.Range(0, 3).Select(i => scenes.Add<SinglePrice>(new GameObject("Price" + i))).ToArray();
        return scenes.Add<PriceDisplayScript>(new GameObject("Prices"), ("singlePrices", prices));
    }

    PopUpDisplay PopUp(out SinglePrice[] prices)
        => scenes.Add<PopUpDisplay>(new GameObject("PopUp"), ("priceDisplayScript", Prices(out prices)), ("materialShow", New<MaterialShow>()));

    [Fact]
    public void BuyingAnUpgradeSpendsItsOreAppliesItsEffectSavesItAndOpensItsNeighbour()
    {
        Sprite can = new Sprite(), done = new Sprite();
        // The upgrades at x 0 and 1 are neighbours, and the one at 3 is next to neither.
        var (first, next, far) = Build(() => (Upgrade(0, true, 2, Cost(a.copper, 10)), Upgrade(1, false, 1, Cost(a.copper, 10)), Upgrade(3, false, 1, Cost(a.copper, 10))));
        Image image = Build(() =>
        {
            // Each purchase of the first upgrade raises pistol damage by 2.
            first.bought.AddListener(Part<IncreaseSomethingBy>(first.gameObject, ("increaseWhat", IncreaseSomethingBy.Upgrade.WeaponDamage), ("increase", "2"), ("weaponPref", a.pistolData)).WhenBought);
            return Inspector.Get<Image>(scenes.Add<UpgradeColour>(first.gameObject, ("buttonPrice", first), ("canAfford", can), ("complete", done)), "image");
        });
        a.copper.Value = 35;
        Host.Frame();
        // The neighbour starts hidden, and with 35 copper against a price of 10 the colour shows
        // the affordable sprite.
        Assert.Equal((false, can), (next.gameObject.activeSelf, image.sprite));

        first.ButtonClick();
        // First buy: 35 - 10 = 25 copper, damage up by 2 to 5, one purchase saved at the origin,
        // and Bought plays.
        Assert.Equal((25.0, 5f, 1, true), (a.copper.Value, a.pistolData.damage, SaveManager.instance.upgrades[Vector2.zero], Playing(first, "Bought")));
        // Buying opens the neighbour at x 1, which is saved with a count of 0, while x 3 stays
        // hidden.
        Assert.Equal((true, false, 0), (next.gameObject.activeSelf, far.gameObject.activeSelf, SaveManager.instance.upgrades[Vector2.right]));
        // One line is drawn, at the midpoint (0.5, 0) of the two cells.
        Assert.Equal(new Vector3(0.5f, 0), lineParent.Value.transform.Cast<Transform>().Single().position);
        // The second buy costs 20 after the increment, leaving 5 copper and damage 7. It reaches
        // the maximum of 2, so Complete plays, upgradesUnlocked counts 1 and the complete sprite
        // shows.
        first.ButtonClick();
        Host.Frame();
        Assert.Equal((5.0, 7f, 2, true), (a.copper.Value, a.pistolData.damage, SaveManager.instance.upgrades[Vector2.zero], Playing(first, "Complete")));
        Assert.Equal((1, done), (a.upgradesUnlocked.Value, image.sprite));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AnUpgradeIsNotSoldWhileWhatItNeedsIsLockedItsOreIsShortOrItIsMaxxed()
    {
        // The upgrade needs iron and is priced with isOre, so it is paid from iron.amountToCreate
        // while iron.Value stays 100.
        ButtonPrice button = Build(() => Upgrade(0, true, 1, Cost(a.iron, 3, isOre: true), a.iron));
        Host.Frame();
        a.iron.Value = 100;
        // Each case sets whether iron is unlocked and how much is on hand, then clicks. The four
        // cases are: locked with 5; unlocked with 2, under the price of 3; exactly 3, which buys
        // and leaves 0; and 10 after the maximum of 1, which buys nothing.
        foreach ((bool unlocked, double ore, int bought, double left) in new[] { (false, 5.0, 0, 5.0), (true, 2, 0, 2), (true, 3, 1, 0), (true, 10, 1, 10) })
        {
            (a.iron.unlocked, a.iron.amountToCreate) = (unlocked, ore);
            button.ButtonClick();
            Assert.Equal((bought, left, 100.0), (button.upgradesBought, a.iron.amountToCreate, a.iron.Value));
        }
    }

    [Fact]
    public void EachKindOfUpgradeEffectChangesWhatItNamesUpToItsLimit()
    {
        Vector2Int right = new Vector2Int(1, 0), up = new Vector2Int(0, 1);
        // fullTargets and FullDamagePoints hold three entries each, the pool the target and range
        // effects add from.
        a.pistol.fullTargets = new[] { right, up, Vector2Int.zero };
        a.pistolData.FullDamagePoints = new[] { new Vector3Int(1, 0, 0), new Vector3Int(-1, 0, 0), new Vector3Int(0, 0, 1) };
        (a.copper.oreDrop, a.pistolData.fireChance, a.converter.tradeValue) = (3, 0.5f, 4);
        Cube empty = new Cube { spawnZoneChance = 0.5f }, iron = new Cube { ore = a.iron, spawnZoneChance = 0.5f }, full = new Cube { ore = a.iron, spawnZoneChance = 0.5f };
        Cube low = new Cube { spawnZoneChance = 0.1f }, lowAlone = new Cube { spawnZoneChance = 0.1f };
        // Each SpawnZone lists cubes, with an ore or none, and their spawn chances;
        // IncreaseOreSpawn moves chance toward iron.
        a.world.spawnZones = new[] { new SpawnZone { cubes = new[] { empty, iron } },
            new SpawnZone { cubes = new[] { new Cube { spawnZoneChance = 0.2f }, new Cube { ore = a.copper, spawnZoneChance = 0.3f }, full } },
            new SpawnZone { cubes = new[] { low, new Cube { ore = a.copper, spawnZoneChance = 0.5f }, new Cube { ore = a.iron, spawnZoneChance = 0.4f } } },
            new SpawnZone { cubes = new[] { lowAlone, new Cube { ore = a.iron, spawnZoneChance = 0.9f } } } };
        a.world.oreMultiples = new[] { new SingleOreMultiple { ore = a.copper, multiplier = 2 } };
        NewWorld stone = New<NewWorld>();
        CrafterData crafter = New<CrafterData>();
        int resets = 0;
        // Counts each time the current world's onSelect fires.
        a.currentWorld.onSelect += () => resets++;
        UnityAction[] effects = Build(() => new UnityAction[]
        {
            Effect<IncreaseSomethingBy>(("increaseWhat", IncreaseSomethingBy.Upgrade.WeaponNumber), ("increase", "5"), ("weapon", a.pistol)).WhenBought,
            Effect<IncreaseSomethingBy>(("increaseWhat", IncreaseSomethingBy.Upgrade.OreDropped), ("increase", "0.5"), ("isPercentage", true), ("oreHolder", a.copper)).WhenBought,
            Effect<IncreaseSomethingBy>(("increaseWhat", IncreaseSomethingBy.Upgrade.FireChance), ("increase", "0.5"), ("reversePercentage", true), ("weaponPref", a.pistolData)).WhenBought,
            Effect<IncreaseSomethingBy>(("increaseWhat", IncreaseSomethingBy.Upgrade.TradeValues), ("increase", "1"), ("reversePercentage", true), ("converter", a.converter)).WhenBought,
            Effect<IncreaseSomethingBy>(("increaseWhat", IncreaseSomethingBy.Upgrade.WorldSize), ("increase", "1"), ("world", a.world)).WhenBought,
            Effect<IncreaseMultiplier>(("multiplyAmount", 3L), ("type", IncreaseMultiplier.MultiplyType.OreCollection)).DoUpgrade,
            Effect<NormalMultiplier>(("multiplyAmount", 2L), ("multipliers", a.multipliers), ("type", NormalMultiplier.MultiplyType.GoldAmount)).WhenBought,
            Effect<IncreaseOreSpawn>(("ore", a.iron), ("world", a.world), ("increase", 0.125f), ("current", a.currentWorld)).WhenBought,
            Effect<IncreaseSingleOreDropInWorld>(("multiplyAmount", 3), ("ore", a.copper), ("world", a.world)).Bought,
            Effect<IncreaseTargetNumber>(("weapon", a.pistol), ("increase", 2)).WhenBought,
            Effect<IncreaseTargetRange>(("weapon", a.pistolData), ("increase", 2)).WhenBought,
            Effect<ChangeWeaponsEquipped>().DoUpgrade,
            Effect<UnlockThings>(("unlockClasses", new UnlockedClass[] { a.bomb, a.iron }), ("craftData", crafter)).WhenBought,
            Effect<UnlockSomething>(("unlockedClass", stone)).WhenBought,
        });
        // Every effect's bought handler is called once, in list order.
        foreach (UnityAction bought in effects) bought();
        // Fire chance 0.5 less 50 percent is 0.25, trade value 4 with a reverse percentage of 1 is
        // 0, world size rises by 1 to 5, and onSelect fires twice.
        Assert.Equal((85, 5L, 0.25f, 0L, 5, 2), (a.pistol.number, a.copper.oreDrop, a.pistolData.fireChance, a.converter.tradeValue, a.world.size, resets));
        // The collection multiplier is 3 and the gold multiplier 2; copper's multiple in the world
        // becomes 2 x 3 = 6, and there are two weapon slots.
        Assert.Equal((3L, 2L, 6, 2), (a.multipliers.oreCollection, a.multipliers.goldAmount, a.world.oreMultiples[0].multiplier, a.weaponsEquipped.maxEquipped));
        // In the first zone 0.125 moves from the cube without ore to the iron cube, 0.5 to 0.375
        // and 0.5 to 0.625. The iron cube of the second zone and the two cubes at 0.1 keep their
        // chance.
        Assert.Equal((0.375f, 0.625f, 0.5f, 0.1f, 0.1f), (empty.spawnZoneChance, iron.spawnZoneChance, full.spawnZoneChance, low.spawnZoneChance, lowAlone.spawnZoneChance));
        // An increase of 2 adds right and up beside zero; the sort key x + 2y orders them zero,
        // right, up.
        Assert.Equal(new[] { Vector2Int.zero, right, up }, a.pistol.targets.OrderBy(t => t.x + 2 * t.y));
        Assert.Equal(3, a.pistolData.damagePoints.Count);
        // The unlock effects mark the bomb, iron, the crafter's batching and the stone world.
        Assert.True(a.bomb.unlocked && a.iron.unlocked && crafter.unlockedBatching && stone.unlocked);

        // A second round of every effect.
        foreach (UnityAction bought in effects) bought();
        // The target count stays at 3, the size of fullTargets, while the damage points reach 4.
        Assert.Equal((3, 4), (a.pistol.targets.Count, a.pistolData.damagePoints.Count));

        // A destroyed upgrade no longer answers a change of language.
        UpgradePrice gone = effects.Select(e => e.Target).OfType<IncreaseMultiplier>().Single().GetComponent<UpgradePrice>();
        // The description is read before the object holding the IncreaseMultiplier is destroyed.
        string description = gone.description;
        Object.Destroy(gone.gameObject);
        Host.Frame();
        a.language.SelectLanguage(CurrentLanguage.Languages.Spanish);
        // After the Destroy and a frame, switching to Spanish leaves the description as it was.
        Assert.Equal(description, gone.description);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ABoughtCollectionMultiplierRaisesWhatTheUpgradeScreenCollects()
    {
        // OreCollectScript is given the ore list, a defaultOreTime of 2 and the upgrade scene's
        // name.
        Host.Build(() => scenes.Add<OreCollectScript>(new GameObject("OreCollector"), ("ores", a.ores), ("defaultOreTime", 2f), ("upgradeScene", GameScenes.UpgradesScene)));
        Host.RegisterScene(GameScenes.UpgradesScene, scenes.BuildUpgrades);
        // FirstTrans.Call moves to the registered upgrade scene, and the wait ends once clickTrans
        // is set.
        scenes.BootObject<FirstTrans>().Call();
        Program.Wait(() => scenes.clickTrans != null, "the upgrade screen");
        ButtonPrice upgrade = Build(() => Upgrade(0, true, 1, Cost(a.copper, 10)));
        Host.Build(() => upgrade.bought.AddListener(Part<IncreaseMultiplier>(upgrade.gameObject, ("multiplyAmount", 3L), ("type", IncreaseMultiplier.MultiplyType.OreCollection)).DoUpgrade));
        (a.copper.Value, a.copper.unlocked) = (10, true);
        // The buy spends all 10 copper, so only a later collection raises it above 0.
        upgrade.ButtonClick();
        Assert.True(Host.RunUntil(() => a.copper.Value > 0, 110));
        // One collection with the multiplier at 3 gives 3 copper.
        Assert.Equal(3, a.copper.Value);
    }

    [Fact]
    public void HoveringAnUpgradeShowsItsDescriptionCountAndPriceOrWhatLocksIt()
    {
        SinglePrice[] prices = null;
        // A pop-up, an open upgrade with a maximum of 3, and a second upgrade that needs iron.
        var (pop, open, locked) = Build(() => (PopUp(out prices), Upgrade(0, true, 3, Cost(a.copper, 10)), Upgrade(1, true, 1, Cost(a.copper, 10), a.iron)));
        // EndUpgrade gives the open upgrade its description text.
        Build(() => Part<EndUpgrade>(open.gameObject, ("description", Text("The last upgrade"))));
        Host.Frame();
        a.copper.Value = 100;
        UpgradePrice hover = open.GetComponent<UpgradePrice>();
        // This listener refreshes the pop-up after each purchase.
        open.bought.AddListener(hover.UpdatePopUp);
        GameObject display = Child(pop, "display");
        (string, string, string) Showing() => (Shown(pop, "popUpDescription"), Shown(pop, "popUpUpgradeNumber"), Shown(prices[1], "textMesh"));

        hover.OnPointerEnter(null);
        // Half a second is well past the 0.1 second pop-up timer.
        Host.RunSeconds(0.5f);
        // The count shows bought over maximum, and the one price shows on the middle line only.
        Assert.Equal(("The last upgrade", "0/3", "10"), Showing());
        Assert.Equal(new[] { false, true, false }, prices.Select(p => p.gameObject.activeSelf));
        open.ButtonClick();
        // One buy shows 1/3 and the doubled price of 20.
        Assert.Equal(("The last upgrade", "1/3", "20"), Showing());
        hover.OnPointerExit(null);
        Assert.False(display.activeSelf);

        locked.GetComponent<UpgradePrice>().OnPointerEnter(null);
        Host.RunSeconds(0.5f);
        // The locked upgrade shows its lock text in place of a description, with no count and no
        // price lines.
        Assert.Equal((true, "Find iron first", ""), (display.activeSelf, Shown(pop, "popUpDescription"), Shown(pop, "popUpUpgradeNumber")));
        Assert.All(prices, p => Assert.False(p.gameObject.activeSelf));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ALockedWeaponOrWorldIsUnlockedOnlyWhenItsPriceIsPaid()
    {
        (a.bomb.price, a.world.price, a.pistol.unlockPrice, a.converter.unlocked) = (Cost(a.copper, 50), Cost(a.iron, 5), Cost(a.iron, 4), false);
        SinglePrice[] prices = null;
        // pistolLock is a child of menu, so hiding and showing the menu also hides and shows it;
        // the cash object starts inactive.
        var (cash, menu, pistolLock) = (new GameObject("Cash"), new GameObject("Menu"), new GameObject("PistolLock"));
        pistolLock.transform.SetParent(menu.transform);
        cash.SetActive(false);
        var (weaponLock, worldLock, secondLock, cashLock) = Build(() => (
            scenes.Add<UnlockBuy>(new GameObject("BombLock"), ("deniedAnim", "Denied"), ("priceDisplay", Prices(out prices)),
                ("artilleryHover", scenes.Add<ArtilleryHover>(new GameObject("Bomb"), ("weapon", a.bomb)))),
            scenes.Add<UnlockBuy>(new GameObject("DirtLock"), ("isWorld", true), ("priceDisplay", Prices(out _)),
                ("worldHover", scenes.Add<WorldHover>(new GameObject("Dirt"), ("world", a.world)))),
            scenes.Add<NewUnlockUI>(pistolLock, ("unlockedClass", a.pistol), ("priceDisplay", Prices(out _))),
            scenes.Add<LockScriptMove>(new GameObject("CashLock"), ("converter", scenes.Add<ButtonCash>(cash, ("converter", a.converter))))));
        Host.Frame();
        // The bomb's price of 50 shows on the middle line, and the front image starts hidden.
        Assert.Equal(("50", false), (Shown(prices[1], "textMesh"), Child(weaponLock, "frontImage").activeSelf));
        a.copper.Value = 40;
        weaponLock.BuyWeapon();
        // With 40 copper the bomb is not unlocked, nothing is spent and Denied plays.
        Assert.Equal((false, 40.0, true), (a.bomb.unlocked, a.copper.Value, Playing(Inspector.Get<Animator>(weaponLock, "animator"), "Denied")));
        a.copper.Value = 110;
        weaponLock.BuyWeapon();
        weaponLock.BuyWeapon();
        // Two buys with 110 copper charge the 50 only once, leaving 60, and show the front image.
        Assert.Equal((true, 60.0, true), (a.bomb.unlocked, a.copper.Value, Child(weaponLock, "frontImage").activeSelf));
        a.iron.Value = 10;
        // Two buys of the world likewise charge its 5 iron once.
        worldLock.BuyWorld();
        worldLock.BuyWorld();
        Host.Frame();
        // After a frame both bought locks are inactive.
        Assert.Equal((true, 5.0, false, false), (a.world.unlocked, a.iron.Value, weaponLock.gameObject.activeSelf, worldLock.gameObject.activeSelf));

        // The second lock: bought once what it locks is unlocked, and it stays open; closing its menu opens nothing.
        GameObject open = Child(secondLock, "unlockObject");
        a.iron.Value = 8;
        // A click while the pistol is still locked charges nothing.
        secondLock.UnlockClicked();
        a.pistol.unlocked = true;
        secondLock.gameObject.SetActive(false);
        secondLock.gameObject.SetActive(true);
        menu.SetActive(false);
        menu.SetActive(true);
        // After the pistol is unlocked, turning the lock and its menu off and on opens nothing and
        // keeps the lock showing, with iron still 8.
        Assert.Equal((8.0, false, true), (a.iron.Value, open.activeSelf, secondLock.gameObject.activeSelf));
        secondLock.UnlockClicked();
        // Two clicks now charge the 4 iron once and show the unlock object; after a frame the lock
        // stays inactive even when set active again.
        secondLock.UnlockClicked();
        Host.Frame();
        secondLock.gameObject.SetActive(true);
        Assert.Equal((4.0, true, false), (a.iron.Value, open.activeSelf, secondLock.gameObject.activeSelf));

        // The cash button starts hidden while the converter is locked.
        Assert.False(Child(cashLock, "button").activeSelf);
        a.converter.unlocked = true;
        cashLock.gameObject.SetActive(false);
        cashLock.gameObject.SetActive(true);
        // Once the converter is unlocked, enabling the lock again hides the lock and shows the
        // button.
        Assert.Equal((false, true), (cashLock.gameObject.activeSelf, Child(cashLock, "button").activeSelf));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void EquippingWeaponsFillsTheSlotsUpToTheMaximumAndTheButtonsShowIt()
    {
        NewWeapon drill = New<NewWeapon>();
        // The drill is a new weapon made here, sharing the same weapon manager and equipped list.
        drill.weaponManager = a.weaponsEquipped;
        List<NewWeapon> equipped = a.weaponsEquipped.weaponsEquipped;
        Sprite on = new Sprite();
        ArillteryButtonScript[] buttons = null;
        var (count, selector, equip) = Build(() =>
        {
            // The buttons start inactive. Only the first, carrying the bomb's price, is shown,
            // matching the one active entry in artilleryWeapons.
            buttons = new[] { new GameObject("Artillery0"), new GameObject("Artillery1") }.Select(go =>
                { go.SetActive(false); return scenes.Add<ArillteryButtonScript>(go, ("imageEquipped", on), ("buttonPrice", go.AddComponent<ButtonPrice>())); }).ToArray();
            scenes.Add<ArtilleryManager>(new GameObject("Artillery"), ("artilleryButtons", buttons),
                ("artilleryWeapons", new[] { new WeaponArtillery { weapon = drill }, new WeaponArtillery { weapon = a.bomb, active = true } }));
            return (scenes.Add<ShowWeaponsSelected>(new GameObject("Selected")), scenes.Add<WeaponSelector>(new GameObject("Selector"),
                ("hover", scenes.Add<ArtilleryHover>(new GameObject("Hover"), ("weapon", drill)))), scenes.Add<EquipWeapon>(new GameObject("EquipDrill"), ("weapon", drill)));
        });
        Assert.Equal((true, false), (buttons[0].gameObject.activeSelf, buttons[1].gameObject.activeSelf));
        Assert.Same(a.bomb.price, Inspector.Get<ButtonPrice>(buttons[0], "buttonPrice").price);
        // With one slot, the first click leaves only the pistol equipped.
        buttons[0].EquipClicked();
        Assert.Equal(new[] { a.pistol }, equipped);
        Assert.True(a.pistol.equipped);
        // A second slot lets the same click add the bomb; the button then shows the equipped
        // sprite, and the count reads 2/2.
        a.weaponsEquipped.IncreaseWeaponsEquipped();
        buttons[0].EquipClicked();
        Host.Frame();
        Assert.Equal(new[] { a.pistol, a.bomb }, equipped);
        Assert.Equal((on, "2/2"), (Inspector.Get<Image>(buttons[0], "equipImage").sprite, Shown(count, "numSelectedTextBox")));

        // With both slots full, equipping the drill drops the pistol, the first in the list;
        // equipping it again takes the drill off.
        selector.Equip();
        Assert.Equal(new[] { a.bomb, drill }, equipped);
        Assert.Equal((false, true), (a.pistol.equipped, drill.equipped));
        selector.Equip();
        Assert.Equal(new[] { a.bomb }, equipped);
        // The drill's equip button toggles it on, off, then on again, ending with bomb then drill.
        equip.ButtonClick();
        Assert.Equal((true, 2), (drill.equipped, equipped.Count));
        equip.ButtonClick();
        equip.ButtonClick();
        Assert.Equal(new[] { a.bomb, drill }, equipped);

        // Three slots for two equipped weapons, so the third stays hidden and the second holds the
        // drill.
        EquippedItem[] slots = Build(() => Enumerable.Range(0, 3).Select(i => scenes.Add<EquippedItem>(new GameObject("Slot" + i), ("currentWeapon", null))).ToArray());
        Build(() => scenes.Add<WeaponManager>(new GameObject("Slots"), ("itemSlots", slots)));
        Host.Frame();
        Assert.Equal(new[] { true, true, false }, slots.Select(s => s.gameObject.activeSelf));
        Assert.Same(drill, Inspector.Get<NewWeapon>(slots[1], "thisWeapon"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void APrestigeUpgradeHoldsOnlyWhileTheChosenLevelReachesItAndCubesGivenToAMinerRaiseItsOre()
    {
        FloatHolder cubes = New<FloatHolder>();
        // The prestige upgrade is priced at one cube from its own holder.
        ButtonPrice upgrade = Build(() => Upgrade(0, true, 1, Cost(cubes, 1)));
        PrestigeChoose choose = Build(() =>
        {
            var prestige = scenes.Add<PrestigeUpgradeScript>(upgrade.gameObject, ("assign", upgrade.GetComponent<AssignHashVectors>()));
            var multiply = Part<IncreaseMultiplier>(upgrade.gameObject, ("multiplyAmount", 2L), ("type", IncreaseMultiplier.MultiplyType.OreDrop));
            // The prestige script's DoUpgrade and UndoUpgrade events are read by name and bound to
            // doubling and undoing the ore drop.
            Inspector.Get<UnityEvent>(prestige, "DoUpgrade").AddListener(multiply.DoUpgrade);
            Inspector.Get<UnityEvent>(prestige, "UndoUpgrade").AddListener(multiply.UndoUpgrade);
            upgrade.bought.AddListener(prestige.WhenBought);
            return scenes.Add<PrestigeChoose>(new GameObject("PrestigeChoose"));
        });
        Host.Frame();
        cubes.Value = 1;
        upgrade.ButtonClick();
        // Buying raises the maximum level to 1 but leaves the current level at 0, so the ore drop
        // multiplier stays 1; the purchase is saved under prestigeUpgrades.
        Assert.Equal((1, 0, 1L, 1), (a.prestige.maxLevel, a.prestige.currentLevel, a.multipliers.oreDrop, SaveManager.instance.prestigeUpgrades[Vector2.zero]));
        choose.AddClicked();
        // Add raises the level to 1 and applies the doubling; a second Add stays at the maximum of
        // 1.
        Assert.Equal((1, 2L, "1"), (a.prestige.currentLevel, a.multipliers.oreDrop, Shown(choose, "numberBox")));
        choose.AddClicked();
        Assert.Equal((1, 2L), (a.prestige.currentLevel, a.multipliers.oreDrop));
        choose.MinusClicked();
        choose.MinusClicked();
        // Two Minus clicks stop at 0, undoing the doubling once.
        Assert.Equal((0, 1L, "0"), (a.prestige.currentLevel, a.multipliers.oreDrop, Shown(choose, "numberBox")));

        MinerData miner = New<MinerData>();
        // The miner draws from the same cube holder, with a multiple of 3 and a start batch of 5.
        Inspector.Set(miner, ("unlocked", true), ("cubes", cubes), ("cubesMultiplier", a.cubeMultiplier), ("cubeMultiple", 3), ("cubeStartBatch", 5),
            ("cubeStartSpeed", 0.5f), ("substanceCreated", a.iron), ("fullAmount", 10f));
        (cubes.Value, a.cubeMultiplier.Value) = (2, 1);
        PrestigeMiners panel = Build(() => scenes.Add<PrestigeMiners>(new GameObject("Miner"), ("minerData", miner), ("cogScript", scenes.Add<CogScript>(new GameObject("Cog")))));
        // Only 2 cubes are on hand, so three increases assign 2 and leave 0; the batch is 30 and
        // the ore bonus 3, shown as " + 30" and " X 3".
        for (int i = 0; i < 3; i++) panel.IncreasePrestige();
        Assert.Equal((0.0, 2, 30L, 3L, 1f), (cubes.Value, miner.cubesAssigned, miner.batchNumber, a.iron.prestigeOreBonus, miner.processSpeed));
        Assert.Equal(("2", " + 30", " X 3"), (Shown(panel, "cubesAssignedText"), Shown(panel, "amountToCreate"), Shown(panel, "oreDropText")));
        panel.DecreasePrestige();
        Host.Frame();
        // Taking one back returns a cube, leaving 1 assigned, a batch of 15 and a bonus of 2, so
        // each cube adds 15 to the batch and 1 to the bonus.
        Assert.Equal((1.0, 1, 15L, 2L), (cubes.Value, miner.cubesAssigned, miner.batchNumber, a.iron.prestigeOreBonus));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheRightButtonDragsTheUpgradeCameraWithinTheCanvasTheWheelZoomsItAndBothAreKeptOnLeaving()
    {
        // The camera starts from this saved position.
        SaveManager.instance.cameraSave = new Vector3(0, 0, -10);
        EmptyEvent enterButton = New<EmptyEvent>();
        var sections = scenes.Add<SectionManager>(new GameObject("Sections"), ("currentSection", SectionManager.Sections.Upgrade));
        Camera cam = Build(() =>
        {
            var go = new GameObject("UpgradeCamera");
            Camera cam = go.AddComponent<Camera>();
            var canvas = new GameObject("Canvas", typeof(RectTransform));
            ((RectTransform)canvas.transform).sizeDelta = new Vector2(40, 40);
            // The canvas is 40 by 40, which bounds how far the camera can be dragged from the
            // centre.
            scenes.Add<CameraControl>(go, ("cam", cam), ("scrollSpeed", 50f), ("maxZoom", 10f), ("minZoom", 2f), ("dragSpeed", 2f), ("canvas", canvas.transform),
                ("onMouseEnterButton", enterButton), ("onMouseLeaveButton", New<EmptyEvent>()), ("sectionManager", sections));
            scenes.Add<CameraSaveScript>(go, ("camTrans", go.transform), ("cam", cam));
            return cam;
        });
        // Sets the mouse position and the scroll for one frame.
        void Frame(float mouseX, float scroll = 0) { Host.SetMousePosition(new Vector2(mouseX, 0)); Host.Scroll(scroll); Host.Frame(); }
        Host.Frame();
        // The camera starts at the saved position with an orthographic size of 5.
        Assert.Equal((new Vector3(0, 0, -10), 5f), (cam.transform.position, cam.orthographicSize));

        Host.Press("<Mouse>/rightButton");
        Frame(-50);   // dragged 50 pixels left: the camera moves a unit right
        Assert.Equal(new Vector3(1, 0, -10), cam.transform.position);
        // A far drag stops at the canvas edge: half of 40, less half the view width, which is size
        // 5 times the aspect.
        Frame(-5050);
        Assert.Equal(20 - 5 * cam.aspect, cam.transform.position.x);
        // With the pointer on a button, dragging does nothing but the wheel still zooms, one step
        // taking the size from 5 to 4.
        enterButton.Value();
        Frame(5000, 1);
        Assert.Equal((20 - 5 * cam.aspect, 4f), (cam.transform.position.x, cam.orthographicSize));
        // A large scroll stops at minZoom 2.
        Frame(0, 10);
        Assert.Equal(2, cam.orthographicSize);
        // Outside the upgrade section the wheel is ignored.
        sections.currentSection = SectionManager.Sections.Shop;
        Frame(0, -1);
        Assert.Equal(2, cam.orthographicSize);

        Vector3 position = cam.transform.position;
        // Destroying the camera saves its position and zoom to SaveManager.
        Object.Destroy(cam.gameObject);
        Host.Frame();
        Assert.Equal((position, 2f), (SaveManager.instance.cameraSave, SaveManager.instance.cameraZoom));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ATipIsAddedWhenItsMomentComesAndTheTipPanelPagesThroughThem()
    {
        UnlockedClass gunpowder = New<UnlockedClass>(), coal = New<UnlockedClass>();
        coal.unlocked = true;
        // Six tips, each with its own flag and text.
        ToolTip[] tips = Enumerable.Range(0, 6).Select(i => new ToolTip { unlocked = New<BoolHolder>(), desc = Text("Tip" + i) }).ToArray();
        ToolTipUI panel = Build(() =>
        {
            // The panel starts first, with no tip yet.
            var tipPanel = scenes.Add<ToolTipUI>(new GameObject("Tips"), ("toolTips", tips), ("currentTip", a.currentTip));
            var unlocks = scenes.Add<IDTipUnlocks>(new GameObject("TipUnlocks"), ("dirtWorld", a.world), ("gunpowder", gunpowder), ("coal", coal),
                ("firstMine", New<BoolHolder>()), ("coalBool", New<BoolHolder>()), ("firstPrestige", New<BoolHolder>()));
            // Every tip event of IDTipUnlocks is read by name and routed to ShowNewTip.
            foreach (string e in new[] { "gunpowderEvent", "dirtWorldEvent", "coalEvent", "toolTip", "firstPrestigeEvent" })
                Inspector.Get<UnityEvent<int>>(unlocks, e).AddListener(tipPanel.ShowNewTip);
            return tipPanel;
        });
        Host.Frame();
        (string, string) Showing() => (Shown(panel, "description"), Shown(panel, "numAndSlash"));
        // After the first frame two tips are shown, the second of them current, with the arrow
        // showing.
        Assert.Equal(("Tip1", "2/2", true), (Shown(panel, "description"), Shown(panel, "numAndSlash"), Child(panel, "arrow").activeSelf));
        gunpowder.UnlockItem();
        // Unlocking gunpowder twice adds one tip, so Tip3 is current as the third of three.
        gunpowder.UnlockItem();
        Assert.Equal(("Tip3", "3/3"), Showing());

        panel.OpenTab();
        // Opening the tab hides the arrow, shows the main panel and leaves tip 3's second flag
        // false.
        Assert.Equal((false, true, false), (Child(panel, "arrow").activeSelf, Child(panel, "main").activeSelf, tips[3].unlocked.secondBool));
        // Paging past either end stays on the first or the last tip.
        for (int i = 0; i < 3; i++) panel.Left();
        Assert.Equal(("Tip0", "1/3"), Showing());
        for (int i = 0; i < 3; i++) panel.Right();
        Assert.Equal(("Tip3", "3/3"), Showing());
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void MenuAndSectionButtonsShowOnlyTheirPanelsAndAHoverPanelStaysWhileThePointerIsOnIt()
    {
        // pressed is the sprite a chosen tab shows; Tab makes a button with an Image and returns
        // it with the field name it fills.
        Sprite pressed = new Sprite();
        (string, object) Tab(string name) { var go = new GameObject(name); go.AddComponent<Image>(); return (name, go.AddComponent<Button>()); }
        // Builds a pop-up, the menu with its artillery display, the section manager with five tab
        // buttons, an info panel and an empty stats panel.
        var (pop, menu, sections, info, _) = Build(() => (PopUp(out _), scenes.Add<MenuManager>(new GameObject("Menu"), ("display", scenes.Add<ArtilleryDisplay>(new GameObject("ArtilleryDisplay")))),
            scenes.Add<SectionManager>(new GameObject("Sections"), ("pressedColour", pressed), Tab("shop"), Tab("upgrade"), Tab("factory"), Tab("processing"), Tab("extraction")),
            scenes.Add<PanelActivate>(new GameObject("Info"), ("timer", 0.1f)), scenes.Add<StatsController>(new GameObject("Stats"), ("stats", new OrganiseStat[0]))));
        Host.Frame();
        var button = scenes.Add<MenuChange>(new GameObject("MapsButton"), ("stateChange", MenuManager.MenuStates.Maps), ("menuManager", menu));
        string[] panels = { "upgrades", "shop", "maps", "oreValues", "artillery" };
        // The Maps state shows only the maps panel and keeps the artillery panel hidden.
        button.ButtonClicked();
        Assert.Equal(new[] { false, false, true, false, false }, panels.Select(p => Child(menu, p).activeSelf));
        Assert.False(Child(Inspector.Get<ArtilleryDisplay>(menu, "display"), "artilleryPanel").activeSelf);
        // The Artillery state shows both the ore values panel and the artillery panel.
        Inspector.Set(button, ("stateChange", MenuManager.MenuStates.Artillery)).ButtonClicked();
        Assert.Equal(new[] { false, false, false, true, true }, panels.Select(p => Child(menu, p).activeSelf));
        Assert.Equal(MenuManager.MenuStates.Artillery, menu.currentState);

        string[] parts = { "ShopSection", "upgradeCanvas", "lineRenderers", "factorySection", "processingSection", "extractionSection" };
        // The sections start closed.
        foreach (string p in parts.Where(p => p.EndsWith("Section"))) Child(sections, p).SetActive(false);
        // Lists each part's active state, then whether the shop and upgrade tabs show the pressed
        // sprite.
        bool[] Open() => parts.Select(p => Child(sections, p).activeSelf).Concat(new[] { "shop", "upgrade" }.Select(b => Inspector.Get<Button>(sections, b).image.sprite == pressed)).ToArray();
        sections.OpenShopSection();
        // The shop opens only its own section and marks its tab, and the pop-up display is hidden.
        Assert.Equal(new[] { true, false, false, false, false, false, true, false }, Open());
        Assert.Equal((SectionManager.Sections.Shop, false), (sections.currentSection, Child(pop, "display").activeSelf));
        sections.OpenUpgradeSection();
        // The upgrade section opens the upgrade canvas together with the line renderers.
        Assert.Equal(new[] { false, true, true, false, false, false, false, true }, Open());

        GameObject panel = Child(info, "panel");
        panel.SetActive(false);
        info.Enterbutton();
        info.ExitButton();
        // Leaving the button but reaching the panel within the 0.1 second timer keeps the panel
        // shown.
        info.OnPanel();
        Host.RunSeconds(0.2f);
        Assert.True(panel.activeSelf);
        // Leaving the panel as well hides it once the timer runs out.
        info.ExitButton();
        Host.RunSeconds(0.2f);
        Assert.False(panel.activeSelf);

        // A button's notification wiggles again each timeBetweenAnim seconds.
        var note = Build(() => scenes.Add<ButtonNotification>(new GameObject("ShopNote"), ("classesThatNotify", new[] { New<UnlockedClass>() }),
            ("timeBetweenAnim", 2f), ("clip", Host.Clip("Wiggle", 1))));
        // The wiggle clip is one second long.
        Animator wiggle = Inspector.Get<Animator>(note, "animator");
        Inspector.Get<UnlockedClass[]>(note, "classesThatNotify")[0].UnlockItem();
        Host.Frame();
        Assert.True(Playing(wiggle, "Wiggle"));
        // Set back to Idle, it is still idle at 1.5 seconds and wiggling again by 2.1, after the 2
        // seconds between animations.
        wiggle.Play("Idle");
        Host.RunSeconds(1.5f);
        Assert.True(Playing(wiggle, "Idle"));
        Host.RunSeconds(0.6f);
        Assert.True(Playing(wiggle, "Wiggle"));
        Assert.Empty(Host.Exceptions);
    }
}
