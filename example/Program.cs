// The start: the shortest program that does Unity's part for one mining run. It loads the start scene,
// presses Play, goes to the mine, aims at every column of the cube and holds the mouse until the run ends by
// itself, goes back to the upgrade screen and saves. Arguments: the world's size (4) and the weapon (pistol or bomb).
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    public class RunResult
    {
        public int blocksBroken, cubeSizeAfter;
        public double[] oreGained;
        public string savePath;
    }

    public static int Main(string[] args)
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")))
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "TowerModuleGame-" + Guid.NewGuid().ToString("N")));
        int size = args.Length > 0 ? int.Parse(args[0]) : 4;
        bool bomb = args.Length > 1 && args[1] == "bomb";
        var assets = new GameAssets(size);
        RunResult result = Run(assets, bomb);
        Console.WriteLine("blocks broken: " + result.blocksBroken);
        for (int i = 0; i < assets.ores.Length; i++) Console.WriteLine("ore gained, " + assets.ores[i].name + ": " + result.oreGained[i]);
        Console.WriteLine("cube size after the run: " + result.cubeSizeAfter);
        Console.WriteLine("save written to: " + result.savePath);
        return 0;
    }

    // Starts the game and presses Play, as a player would: the upgrade screen, with the cube built.
    public static GameScenes ToUpgrades(GameAssets assets)
    {
        GameScenes scenes = GameScenes.Start(assets);
        scenes.BootObject<FirstTrans>().Call();
        Wait(() => scenes.clickTrans != null && !SpawnBlocks.instance.loading, "the upgrade screen");
        return scenes;
    }

    // Goes to the mine with the weapon in place of the pistol, if one is given, and starts a run.
    public static GameScenes EnterMine(GameScenes scenes, NewWeapon weapon = null)
    {
        GameAssets assets = scenes.assets;
        if (weapon != null)
        {
            assets.pistol.UnEquipWeapon();
            weapon.EquipWeapon();
            assets.weaponsEquipped.SetWeapon(0);
        }
        scenes.clickTrans.Call();
        Wait(() => scenes.runBlocks != null, "the mine");
        scenes.runBlocks.MineClicked();
        Wait(() => !scenes.resetting.Value && !Inspector.Get<bool>(scenes.runBlocks, "mineClicked"), "the run to start");
        return scenes;
    }

    public static GameScenes EnterMine(GameAssets assets) => EnterMine(ToUpgrades(assets));

    // Puts the mouse over a column of the cube's top.
    public static void Aim(GameScenes scenes, Vector2Int column)
        => Host.SetMousePosition(scenes.cam.WorldToScreenPoint(new Vector3(column.x, 0, column.y)));

    public static RunResult Run(GameAssets assets, bool bomb)
    {
        Host.Reset();
        UnityEngine.Random.InitState(1);
        return Run(ToUpgrades(assets), bomb);
    }

    // One run from the upgrade screen and back to it: a second trip to the mine is a second call.
    public static RunResult Run(GameScenes scenes, bool bomb)
    {
        GameAssets assets = scenes.assets;
        EnterMine(scenes, bomb ? assets.bomb : null);
        int brokenBefore = assets.blocksBroken.Value;

        Host.Press("<Mouse>/leftButton");
        Vector2Int[] columns = scenes.targetPositions.Value.OrderBy(c => c.x * 1000 + c.y).ToArray();
        for (int frames = 0; !Inspector.Get<bool>(scenes.runBlocks, "reset"); frames++)
        {
            if (frames > 20000) throw new TimeoutException("the run did not end");
            Aim(scenes, columns[frames / 10 % columns.Length]);
            Host.Frame();
        }
        Host.Release("<Mouse>/leftButton");
        Host.RunSeconds(2);

        scenes.runBlocks.UpgradesClicked();
        Wait(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == GameScenes.UpgradesScene, "the upgrade screen again");
        scenes.saveManager.GetComponent<RunSave>().SaveClicked();
        return new RunResult
        {
            blocksBroken = assets.blocksBroken.Value - brokenBefore,
            oreGained = assets.ores.Select(o => o.oreChange).ToArray(),
            cubeSizeAfter = assets.world.size,
            savePath = Path.Combine(Application.persistentDataPath, "newSave.json"),
        };
    }

    public static void Wait(Func<bool> done, string what)
    {
        if (!Host.RunUntil(done, 2000)) throw new TimeoutException("waited too long for " + what);
    }
}
