/*
 * Exercises the start menu, saving on quit, the upgrade screen, reset, settings, language choice
 * and link buttons, all built through scene builders registered with Host. Start registers a
 * builder for the start scene and one for the upgrade scene, loads the start scene and runs a
 * frame; ToUpgrades then moves on and waits until the grid is filled. Restart clears Host and
 * builds from fresh GameAssets, so a test sees only what was written to and read back from the
 * save file in the test's temporary folder. The grid and choose fields are refilled on every build
 * of the upgrade scene, so tests compare ButtonPrice instances before and after to tell that the
 * scene was rebuilt. Most tests end by asserting that Host.Exceptions is empty.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Jobs 1-7 and 29: start, save on quit, load the upgrade screen, reset, quit, settings, language, links.
public class MenuTests : GameTest
{
    /// <summary>
    /// The GameAssets of a test's first Start; after Restart the scenes hold a fresh set, which
    /// tests read through scenes.assets instead.
    /// </summary>
    readonly GameAssets assets = new GameAssets();
    /// <summary>
    /// The save file written under saveFolder, which GameTest makes the persistent data path; tests
    /// delete it or check that it is gone.
    /// </summary>
    string SavePath => Path.Combine(saveFolder, "newSave.json");

    // Loads the start scene as Unity does when the game starts; extra adds to what it holds.
    GameScenes Start(GameAssets a, Action<GameScenes> extra = null)
    {
        var scenes = new GameScenes(a);
        // extra runs inside the same builder right after BuildBoot, so it can reach boot objects
        // such as saveManager on every build of the start scene, including the one after Restart.
        Host.RegisterScene(GameScenes.StartScene, () => { scenes.BuildBoot(); extra?.Invoke(scenes); });
        // Registered anew on every Start, so each later load of the upgrade scene, whether after a
        // reset or a mine trip, rebuilds grid and choose.
        Host.RegisterScene(GameScenes.UpgradesScene, () => { scenes.BuildUpgrades(); UpgradeScreen(scenes); });
        SceneManager.LoadScene(GameScenes.StartScene);
        // Advances one frame before returning, so callers see the scene after that frame has run.
        Host.Frame();
        return scenes;
    }

    // Starts the game again, as the player does after closing it.
    GameScenes Restart(Action<GameScenes> extra = null)
    {
        // Clears the registered scenes before building again, so nothing from the previous run
        // survives except what the save file and PlayerPrefs keep.
        Host.Reset();
        return Start(new GameAssets(), extra);
    }

    /// <summary>
    /// Reads a GameObject from a named field of a component; used for panels the components keep in
    /// their own fields.
    /// </summary>
    static GameObject Part(object owner, string field) => Inspector.Get<GameObject>(owner, field);

    /// <summary>
    /// Done only when the upgrade scene is active, grid[3] has been filled by its builder and
    /// SpawnBlocks has finished loading; the string names what is awaited.
    /// </summary>
    void WaitForGrid() => Program.Wait(() => SceneManager.GetActiveScene().name == GameScenes.UpgradesScene && grid[3] != null && !SpawnBlocks.instance.loading, "the upgrade screen");

    void ToUpgrades(GameScenes scenes)
    {
        // FirstTrans on the start scene starts the move to the upgrade scene; one more frame after
        // the wait lets the new scene settle before assertions.
        scenes.BootObject<FirstTrans>().Call();
        WaitForGrid();
        Host.Frame();
    }

    /// <summary>
    /// One ButtonPrice per x position 0 to 4, replaced each time UpgradeScreen builds the scene.
    /// </summary>
    readonly ButtonPrice[] grid = new ButtonPrice[5];
    PrestigeChoose choose;

    // The upgrade screen's grid: upgrades at x = 0 (open from the start), 1 and 2, open prestige upgrades at 3 (gold x3) and 4 (ore drop x5); the camera keeper.
    void UpgradeScreen(GameScenes s)
    {
        PosToObj posTo = GameAssets.Asset<PosToObj>("PosToUpgrade");
        HashVectors hash = GameAssets.Asset<HashVectors>("UpgradePos"), lines = GameAssets.Asset<HashVectors>("Lines");
        GameObjectParent parent = GameAssets.Asset<GameObjectParent>("LineParent");
        s.Add<LineParent>(new GameObject("Lines"), ("parent", parent));
        var line = new GameObject("Line");
        line.transform.SetParent(s.bulletPrefab.transform.parent);
        // Each upgrade stands at (x, 0, 0), so a line between neighbours lands at their midpoint,
        // as the test of the saved grid expects at x = 0.5.
        for (int x = 0; x < 5; x++)
        {
            var go = new GameObject("Upgrade" + x, typeof(RectTransform), typeof(Animator));
            go.transform.position = new Vector3(x, 0, 0);
            // startUnlocked is true for x = 0, 3 and 4; x = 1 and 2 begin hidden.
            AssignHashVectors assign = s.Add<AssignHashVectors>(go, ("upgradePos", hash), ("posToUpgrade", posTo), ("startUnlocked", x == 0 || x >= 3),
                ("unlockAnim", "Unlock"), ("line", line), ("parent", parent), ("linesHash", lines));
            grid[x] = s.Add<ButtonPrice>(go, ("assign", assign), ("maxUpgrade", 3));
            // The undo divides by the same factor the do multiplies by, so a gold multiplier of 1
            // goes to 3 and back to 1.
            if (x == 3) s.Add<PrestigeUpgradeScript>(go, ("assign", assign), ("DoUpgrade", Event(() => s.assets.multipliers.goldAmount *= 3)),
                ("UndoUpgrade", Event(() => s.assets.multipliers.goldAmount /= 3)));
            if (x == 4) s.Add<PrestigeUpgradeScript>(go, ("assign", assign), ("DoUpgrade", Event(() => s.assets.multipliers.oreDrop *= 5)),
                ("UndoUpgrade", Event(() => s.assets.multipliers.oreDrop /= 5)));
        }
        // Kept in a field so tests can raise and lower the prestige level after the scene is
        // built.
        choose = s.Add<PrestigeChoose>(new GameObject("PrestigeChoose"));
        s.Add<CameraSaveScript>(new GameObject("CameraSave"), ("camTrans", s.cam.transform), ("cam", s.cam));
    }

    static UnityEvent Event(UnityAction action)
    {
        var e = new UnityEvent();
        e.AddListener(action);
        return e;
    }

    /// <summary>
    /// Builds a LocalString with one English and one Spanish entry, so a language switch shows
    /// which entry a text box uses.
    /// </summary>
    static LocalString Text(string english, string spanish)
    {
        LocalString s = GameAssets.Asset<LocalString>(english);
        s.strings = new[] { new NormalString { language = CurrentLanguage.Languages.English, text = english },
            new NormalString { language = CurrentLanguage.Languages.Spanish, text = spanish } };
        return s;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name, typeof(RectTransform));
        // worldPositionStays is false, so the child keeps its local placement under the parent.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// The three texts QuitButton steps through: the quit label, the question and the confirm
    /// label.
    /// </summary>
    QuitButton Quit(GameScenes s) => s.Add<QuitButton>(new GameObject("Quit"), ("quitText", Text("Quit", "Salir")),
        ("areYouSure", Text("Sure?", "Seguro?")), ("confirm", Text("Confirm", "Confirmar")));

    [Fact]
    public void StartingWithoutASaveSetsTheStartValuesAndPlayOpensTheUpgradeScreen()
    {
        // These values are set before Start so the test can show that starting with no save
        // overwrites them with the start values asserted below.
        assets.copper.Value = 50;
        assets.world.size = 7;
        assets.bomb.unlocked = true;
        assets.bomb.equipped = true;
        GameScenes scenes = Start(assets);
        Assert.Same(scenes.saveManager, SaveManager.instance);
        Assert.Same(scenes.transitions, TransitionManagement.instance);
        Assert.True(scenes.playerInput.Value.WeaponController.LeftMouseDown.enabled);
        Assert.True(scenes.saveManager.noSave);
        Assert.Equal(0, assets.copper.Value);
        Assert.Equal(4, assets.world.size);
        Assert.False(assets.bomb.unlocked);
        Assert.Equal(new[] { assets.pistol }, assets.weaponsEquipped.weaponsEquipped);
        Assert.False(assets.bomb.equipped);

        ToUpgrades(scenes);
        Assert.Equal(64, scenes.blockPositions.Value.Count);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheUpgradeGridPrestigeUpgradesAndCameraAreRebuiltFromTheSave()
    {
        SaveManager first = Start(assets).saveManager;
        // x = 1 gets an entry with 0 bought; after the restart it comes back shown while x = 2,
        // with no entry, stays hidden.
        first.upgrades[new Vector2(0, 0)] = 2;
        first.upgrades[new Vector2(1, 0)] = 0;
        first.prestigeUpgrades[new Vector2(3, 0)] = 1;
        assets.prestige.currentLevel = 1;
        assets.multipliers.goldAmount = 3;
        first.cameraSave = new Vector3(3, 10, 4);
        first.cameraZoom = 8;
        first.CreateNewSave();
        GameScenes scenes = Restart();
        ToUpgrades(scenes);
        Assert.Equal(new[] { true, true, false }, grid.Take(3).Select(p => p.gameObject.activeSelf));
        Assert.Equal(new[] { 2, 0 }, grid.Take(2).Select(p => p.upgradesBought));
        Transform lines = UnityEngine.Object.FindFirstObjectByType<LineParent>().transform;
        // A single line at 0.5, midway between the upgrades at x = 0 and x = 1.
        Assert.Equal(new Vector3(0.5f, 0, 0), Assert.Single(lines.Cast<Transform>()).position);
        Assert.Equal((1, 1), (scenes.assets.prestige.maxLevel, scenes.assets.prestige.currentLevel));
        // 3, not 9: the saved gold multiplier and the bought x3 upgrade at level 1 do not stack on
        // load.
        Assert.Equal(3, scenes.assets.multipliers.goldAmount);
        Assert.Equal(new Vector3(3, 10, 4), scenes.cam.transform.position);
        Assert.Equal(8, scenes.cam.orthographicSize);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void APrestigeLevelBelowTheMaxIsSavedAndComesBackWithOnlyItsUpgradesApplied()
    {
        GameScenes scenes = Start(assets);
        ToUpgrades(scenes);
        // Both prestige upgrades are bought, then the level goes up twice and down once, leaving
        // level 1 of a maximum of 2.
        grid[3].GetComponent<PrestigeUpgradeScript>().WhenBought();
        grid[4].GetComponent<PrestigeUpgradeScript>().WhenBought();
        choose.AddClicked();
        choose.AddClicked();
        choose.MinusClicked();
        scenes.saveManager.CreateNewSave();
        scenes = Restart();
        ToUpgrades(scenes);
        GameAssets a = scenes.assets;
        // After the restart, level 1 carries only gold x3; one AddClicked to level 2 adds ore x5,
        // and two MinusClicked down to level 0 undo both, back to 1 and 1.
        Assert.Equal((2, 1, 3L, 1L), (a.prestige.maxLevel, a.prestige.currentLevel, a.multipliers.goldAmount, a.multipliers.oreDrop));
        choose.AddClicked();
        Assert.Equal((2, 3L, 5L), (a.prestige.currentLevel, a.multipliers.goldAmount, a.multipliers.oreDrop));
        choose.MinusClicked();
        choose.MinusClicked();
        Assert.Equal((0, 1L, 1L), (a.prestige.currentLevel, a.multipliers.goldAmount, a.multipliers.oreDrop));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void APrestigeUpgradeBoughtAfterAMineTripAppliesOnceWhenTheLevelReachesIt()
    {
        GameScenes scenes = Start(assets);
        ToUpgrades(scenes);
        // A trip enters the mine, clicks back to upgrades and waits until grid[3] is a new
        // instance, which shows the upgrade scene was built again.
        void Trip()
        {
            ButtonPrice before = grid[3];
            Program.EnterMine(scenes).runBlocks.UpgradesClicked();
            Program.Wait(() => grid[3] != before && SceneManager.GetActiveScene().name == GameScenes.UpgradesScene, "the upgrade screen again");
            Host.Frame();
        }
        Trip();
        grid[3].GetComponent<PrestigeUpgradeScript>().WhenBought();
        Trip();
        // Raising the level after the second trip applies the x3 once, 1 to 3, and lowering it
        // returns to 1.
        choose.AddClicked();
        Assert.Equal(3, assets.multipliers.goldAmount);
        choose.MinusClicked();
        Assert.Equal(1, assets.multipliers.goldAmount);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void NewGameAsksFirstWhenASaveExistsElseStartsAFreshGameOnTheUpgradeScreen()
    {
        NewGameButton newGame = null;
        // Runs on every build of the start scene, so newGame always points at the button of the
        // latest start.
        Action<GameScenes> menu = s =>
        {
            var buttons = new GameObject("Menu");
            newGame = s.Add<NewGameButton>(buttons, ("resetClicked", s.Add<CallReset>(buttons)));
            Part(newGame, "explainPanel").SetActive(false);
        };
        SaveManager first = Start(assets, menu).saveManager;
        assets.copper.Value = 30;
        first.CreateNewSave();
        GameAssets again = Restart(menu).assets;
        // With a save on disk, NewGame only opens the explain panel; Play then carries on with the
        // saved copper of 30.
        newGame.NewGame();
        Assert.True(Part(newGame, "explainPanel").activeSelf);
        new GameObject("Play").AddComponent<SceneLoader>().PlayButton();
        WaitForGrid();
        Assert.Equal(30, again.copper.Value);

        File.Delete(SavePath);
        again = Restart(menu).assets;
        again.copper.Value = 30;
        // With no save file, NewGame goes straight to the upgrade screen and resets copper from 30
        // to 0.
        newGame.NewGame();
        WaitForGrid();
        Assert.Equal(0, again.copper.Value);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ClosingTheGameSavesItUnlessAutosaveIsOff()
    {
        SaveManager saveManager = Start(assets).saveManager;
        assets.copper.Value = 42;
        // Destroying the save manager's object writes the save, so the file holds 42.
        UnityEngine.Object.Destroy(saveManager.gameObject);
        Host.Frame();
        Assert.Equal(42, SaveSystem.LoadSave().oreValues[0]);

        // With the auto setting at 0, destroying the object after copper becomes 43 leaves the
        // file at 42.
        PlayerPrefs.SetInt("auto", 0);
        GameScenes scenes = Restart();
        scenes.assets.copper.Value = 43;
        UnityEngine.Object.Destroy(scenes.saveManager.gameObject);
        Host.Frame();
        Assert.Equal(42, SaveSystem.LoadSave().oreValues[0]);
    }

    [Fact]
    public void ResettingFromTheUpgradeScreenClearsTheProgressAndReopensItAtTheStart()
    {
        // cameraStartPos is set through the extra hook so the camera's return to it after the
        // reset can be checked.
        GameScenes scenes = Start(assets, s => Inspector.Set(s.saveManager, ("cameraStartPos", new Vector3(1, 20, 1))));
        ToUpgrades(scenes);
        assets.copper.Value = 500;
        assets.world.size = 6;
        scenes.saveManager.upgrades[new Vector2(1, 0)] = 1;
        assets.multipliers.goldAmount = 2;
        assets.world.oreMultiples[0].multiplier = 9;
        scenes.cam.transform.position = new Vector3(3, 10, 4);
        scenes.saveManager.CreateNewSave();
        ResetCheck check = null;
        CallReset reset = null;
        Host.Build(() =>
        {
            var settings = new GameObject("Settings");
            check = scenes.Add<ResetCheck>(settings, ("resetTimer", 3f));
            reset = scenes.Add<CallReset>(settings, ("resetCheck", check));
        });
        GameObject panel = Part(check, "resetPanel");
        // The panel is hidden first so that ResetClicked showing it is visible in the assertion.
        panel.SetActive(false);
        check.ResetClicked();
        Assert.True(panel.activeSelf);

        ButtonPrice before = grid[0];
        reset.Clicked();
        // The reset reloads the upgrade scene; a new grid[0] instance marks that the rebuild
        // happened.
        Program.Wait(() => grid[0] != before, "the upgrade screen again");
        Host.Frame();
        // Copper, world size, gold multiplier and the first ore multiplier all return to their
        // start values of 0, 4, 1 and 1.
        Assert.Equal((0, 4, 1L, 1), (assets.copper.Value, assets.world.size, assets.multipliers.goldAmount, assets.world.oreMultiples[0].multiplier));
        Assert.Empty(scenes.saveManager.upgrades);
        Assert.False(grid[1].gameObject.activeSelf);
        Assert.False(File.Exists(SavePath));
        Assert.Equal(new Vector3(1, 20, 1), scenes.cam.transform.position);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheQuitButtonSavesAndQuitsOnTheThirdClick()
    {
        GameScenes scenes = Start(assets);
        QuitButton quit = null;
        Host.Build(() => quit = Quit(scenes));
        TextMeshProUGUI box = Inspector.Get<TextMeshProUGUI>(quit, "quitBox");
        assets.copper.Value = 7;
        quit.QuitClicked();
        quit.QuitClicked();
        // After two clicks the box shows the confirm text and nothing has quit yet; only the third
        // click quits and writes copper 7 to the save.
        Assert.Equal("Confirm", box.text);
        Assert.False(Application.quitRequested);
        quit.QuitClicked();
        Assert.True(Application.quitRequested);
        Assert.Equal(7, SaveSystem.LoadSave().oreValues[0]);

        Application.quitRequested = false;
        // Turning the object off and on restarts the count, so the box reads the quit label again
        // and one click does not quit.
        quit.gameObject.SetActive(false);
        quit.gameObject.SetActive(true);
        Assert.Equal("Quit", box.text);
        quit.QuitClicked();
        Assert.False(Application.quitRequested);
        // SimpleQuit quits on a single call, with no confirmation.
        new GameObject("Exit").AddComponent<SimpleQuit>().QuitGame();
        Assert.True(Application.quitRequested);
    }

    readonly BoolHolder windowed = GameAssets.Asset<BoolHolder>("Windowed");
    SettingsOpen settings;
    Slider music;
    Toggle window;

    // The settings button and its panel, closed: the music slider and the windowed toggle.
    void Settings(GameScenes s)
    {
        // Lists the windowed holder under the name windowed in the save manager's boolSettings.
        Inspector.Set(s.saveManager, ("boolSettings", new[] { new Setting { settingName = "windowed", holder = windowed } }));
        settings = s.Add<SettingsOpen>(new GameObject("SettingsButton"));
        GameObject panel = Part(settings, "panel");
        panel.SetActive(false);
        GameObject slider = Child(panel, "Music"), toggle = Child(panel, "Windowed");
        music = slider.AddComponent<Slider>();
        AssignSlider assign = s.Add<AssignSlider>(slider, ("slider", music), ("settingsHolder", s.musicVolume));
        // Slider and toggle changes reach the scripts only through the listeners added here.
        music.onValueChanged.AddListener(_ => assign.OnSlide());
        window = toggle.AddComponent<Toggle>();
        ToggleBoolean toggleBool = s.Add<ToggleBoolean>(toggle, ("holder", windowed), ("toggle", window));
        WindowManager manager = s.Add<WindowManager>(toggle, ("windowed", windowed), ("windowedToggle", window));
        // UpdateBool runs first, writing the toggle into the holder that WindowManager was also
        // given.
        window.onValueChanged.AddListener(_ => { toggleBool.UpdateBool(); manager.ChangeMode(); });
    }

    [Fact]
    public void SettingsChangedInTheirPanelAreKeptForTheNextStart()
    {
        // Screen mode is shared across tests, so the test sets it before starting and puts it back
        // at the end.
        Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
        GameScenes scenes = Start(assets, Settings);
        GameObject panel = Part(settings, "panel"), languages = Part(settings, "languageChoose");
        settings.Activate();
        Assert.True(panel.activeSelf);
        // The music slider opens at 1; moving it to 0.3 updates musicVolume through AssignSlider.
        Assert.Equal(1, music.value);
        music.value = 0.3f;
        window.isOn = true;
        Assert.Equal(0.3f, scenes.musicVolume.Value);
        Assert.True(windowed.Value);
        Assert.Equal(FullScreenMode.MaximizedWindow, Screen.fullScreenMode);
        settings.Activate();
        // A second Activate closes both the settings panel and the language panel.
        Assert.False(panel.activeSelf || languages.activeSelf);
        scenes.saveManager.Quit();

        // The holder and screen mode are cleared before the restart so their return can only come
        // from the save.
        windowed.Value = false;
        Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
        scenes = Restart(Settings);
        Assert.Equal(0.3f, scenes.musicVolume.Value);
        Assert.True(windowed.Value);
        settings.Activate();
        Assert.Equal(0.3f, music.value);
        Assert.Equal(FullScreenMode.MaximizedWindow, Screen.fullScreenMode);
        Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ChoosingALanguageReTextsAndReFontsEveryListenerAndIsKeptForTheNextStart()
    {
        GameScenes scenes = Start(assets);
        TMP_FontAsset[] fonts = { GameAssets.Asset<TMP_FontAsset>("EnglishFont"), GameAssets.Asset<TMP_FontAsset>("SpanishFont") };
        assets.language.fonts = fonts;
        // The tip is unlocked and currentTip is 1, so ToolTipUI has this tip's text in its
        // description box.
        var tip = new ToolTip { unlocked = GameAssets.Asset<BoolHolder>("FirstTip"), desc = Text("Break the cube", "Rompe el cubo") };
        tip.unlocked.Value = true;
        assets.currentTip.Value = 1;
        Sprite normal = new Sprite(), chosen = new Sprite();
        LocalString play = Text("Play", "Jugar");
        LanguageClick click = null;
        SelectLan[] buttons = null;
        TextMeshProUGUI[] boxes = null;
        Host.Build(() =>
        {
            click = scenes.Add<LanguageClick>(new GameObject("LanguageButton"));
            Part(click, "panelActivate").SetActive(false);
            buttons = new[] { CurrentLanguage.Languages.English, CurrentLanguage.Languages.Spanish }.Select(lan => scenes.Add<SelectLan>(
                Child(Part(click, "panelActivate"), lan.ToString()), ("lan", lan), ("def", normal), ("selected", chosen))).ToArray();
            RunTimeLanguage title = scenes.Add<RunTimeLanguage>(new GameObject("Title"), ("localString", play));
            ToolTipUI tips = scenes.Add<ToolTipUI>(new GameObject("Tips"), ("toolTips", new[] { tip }), ("currentTip", assets.currentTip));
            boxes = new[] { Inspector.Get<TextMeshProUGUI>(title, "textBox"), Inspector.Get<TextMeshProUGUI>(tips, "description"),
                Inspector.Get<TextMeshProUGUI>(Quit(scenes), "quitBox") };
        });
        // One frame runs so the new text boxes are filled before the language changes.
        Host.Frame();
        click.Activate();
        Assert.True(Part(click, "panelActivate").activeSelf);
        buttons[1].SelectLanguage();
        Assert.Equal(CurrentLanguage.Languages.Spanish, assets.language.language);
        // The title, the tooltip and the quit box all switch to their Spanish entries and to the
        // second font.
        Assert.Equal(new[] { "Jugar", "Rompe el cubo", "Salir" }, boxes.Select(b => b.text));
        Assert.All(boxes, b => Assert.Same(fonts[1], b.font));
        // Only the chosen language's button shows the selected sprite.
        Assert.Equal(new[] { normal, chosen }, buttons.Select(b => Inspector.Get<Image>(b, "image").sprite));
        // Only the English entry changes, so switching back shows the new English text and
        // switching to Spanish again shows the unchanged Spanish one.
        play.SetText(CurrentLanguage.Languages.English, "Start");   // one language's text changed, the others kept
        buttons[0].SelectLanguage();
        Assert.Equal("Start", boxes[0].text);
        buttons[1].SelectLanguage();
        Assert.Equal("Jugar", boxes[0].text);

        scenes.saveManager.CreateNewSave();
        // The chosen language comes back after the restart from the save written just before.
        Assert.Equal(CurrentLanguage.Languages.Spanish, Restart().assets.language.language);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheLinkButtonsOpenTheDiscordAndPressKitPages()
    {
        // Inspector.Set returns the component with both link fields set.
        LinkButtons links = Inspector.Set(new GameObject("Links").AddComponent<LinkButtons>(),
            ("discord", "https://discord.gg/towermodule"), ("pressKit", "https://towermodule.example/press"));
        links.OpenDisc();
        links.OpenPressKit();
        // OpenedUrls records the pages in the order the two buttons were pressed.
        Assert.Equal(new[] { "https://discord.gg/towermodule", "https://towermodule.example/press" }, Application.OpenedUrls);
    }
}
