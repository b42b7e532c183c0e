/*
 * Boots the game from saveFolder twice around a save and checks that values written by RunSave and
 * by the autosave are read back on the next start. Host.Reset is called between boots, and the
 * file left by the first boot is what the second reads.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    /// <summary>
    /// Builds only the boot scene and runs one frame before the assets are used.
    /// </summary>
    GameScenes Boot()
    {
        var scenes = new GameScenes(new GameAssets());
        Host.Build(scenes.BuildBoot);
        Host.Frame();
        return scenes;
    }

    [Fact]
    public void SaveClickedWritesTheGameAndANewStartReadsItBack()
    {
        GameScenes first = Boot();
        GameAssets a = first.assets;
        Assert.Empty(Host.Exceptions);
        // noSave is true on the first boot, before any file exists.
        Assert.True(first.saveManager.noSave);
        a.copper.Value = 1234.5;
        a.iron.oreDrop = 3;
        a.pistol.number = 7;
        a.bomb.unlocked = true;
        a.weaponsEquipped.maxEquipped = 2;
        a.weaponsEquipped.EquipWeapon(a.bomb);
        a.world.size = 6;
        a.world.oreMultiples[0].multiplier = 3;
        first.saveManager.upgrades[new Vector2(1, 2)] = 3;

        // SaveClicked writes newSave.json into saveFolder straight away.
        first.saveManager.GetComponent<RunSave>().SaveClicked();
        Assert.True(File.Exists(Path.Combine(saveFolder, "newSave.json")));

        Host.Reset();
        GameScenes second = Boot();
        GameAssets b = second.assets;
        Assert.False(second.saveManager.noSave);
        Assert.Equal(1234.5, b.copper.Value);
        Assert.Equal(3, b.iron.oreDrop);
        Assert.Equal(7, b.pistol.number);
        Assert.True(b.bomb.unlocked);
        // Equipped weapons come back in the order they were equipped: pistol, then bomb.
        Assert.Equal(new[] { b.pistol, b.bomb }, b.weaponsEquipped.weaponsEquipped);
        Assert.True(b.bomb.equipped);
        Assert.Equal(6, b.world.size);
        Assert.Equal(3, b.world.oreMultiples[0].multiplier);
        Assert.Equal(3, second.saveManager.upgrades[new Vector2(1, 2)]);

        Host.Reset();
        string path = Path.Combine(saveFolder, "newSave.json");
        // Renaming the singleOreMultiples key leaves that entry absent on load, yet copper still
        // loads and nothing throws.
        File.WriteAllText(path, File.ReadAllText(path).Replace("\"singleOreMultiples\"", "\"notSaved\""));
        Assert.Equal(1234.5, Boot().assets.copper.Value);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheAutosaveWritesOnItsIntervalWithOrWithoutASaveAtTheStart()
    {
        // The first boot has no save, and after 31 seconds the autosave has written copper 98.
        Boot().assets.copper.Value = 98;
        Host.RunSeconds(31);
        Assert.Equal(98, SaveSystem.LoadSave().oreValues[0]);
        Host.Reset();
        GameScenes scenes = Boot();
        scenes.assets.copper.Value = 99;

        // With a save present at start, the write has not come by 29 seconds and has by 31, so
        // copper 99 only shows then.
        Host.RunSeconds(29);
        Assert.Equal(98, SaveSystem.LoadSave().oreValues[0]);
        Host.RunSeconds(2);
        Assert.Equal(99, SaveSystem.LoadSave().oreValues[0]);
    }
}
