/*
 * Drives the mine through Program and Host: each test enters the mine from its own GameAssets,
 * steps frames, presses inputs, and then reads the block collections on GameScenes and the ore and
 * weapon values on the assets. Blocks use y 0 for the top layer and negative y going down. A
 * target column (x, y) maps to the blocks at (x, -depth, y). The run tests build cubes of side 3
 * through GameAssets(3). They check that emptying the cube ends the run and that the cube then
 * grows to 4.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 8 to 12: enter the mine, fire, break blocks for ore, switch weapon, end a run.
public class MineTests : GameTest
{
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so every test here starts from its
    /// own assets.
    /// </summary>
    readonly GameAssets assets = new GameAssets();

    [Fact]
    public void TheCubeIsBuiltForTheWorldAndABrokenBlockGivesItsOreAndRevealsTheBlocksUnderIt()
    {
        // The chance is set to 1 before the mine is built, and the copper assertions below are
        // made with it in place.
        assets.world.startSpawnZone[0].cubes[0].spawnZoneChance = 1;
        GameScenes scenes = Program.EnterMine(assets);
        // A side of 4 gives 4 x 4 x 4 = 64 blocks and 4 x 4 = 16 target columns.
        Assert.Equal(64, scenes.posToBlock.Value.Count);
        Assert.Equal(64, scenes.blockPositions.Value.Count);
        Assert.Equal(16, scenes.targetPositions.Value.Count);
        Assert.Equal(4, assets.cubeLength.Value);

        var top = new Vector3Int(1, 0, 1);
        GameObject block = BlockManager.Instance.GetBlock(top);
        // The block under the top one starts inactive and is only expected to show once the top is
        // broken.
        Assert.False(scenes.posToBlock.Value[top + Vector3Int.down].activeSelf);
        assets.copper.oreDrop = 2;
        // The expected gain is oreDrop 2 times the multiplier 3, so 6 for both oreChange and
        // amountToCreate.
        assets.multipliers.oreDrop = 3;
        double before = assets.copper.oreChange, toCreate = assets.copper.amountToCreate;
        // 100 is far above the 3 health a fresh block has in the shot tests, so one call breaks
        // it; the frame after lets the break be handled.
        block.GetComponent<BlockHealth>().TakeDamage(100);
        Host.Frame();

        Assert.Equal(before + 6, assets.copper.oreChange);
        Assert.Equal(toCreate + 6, assets.copper.amountToCreate);
        Assert.True(assets.copper.unlocked);
        // A broken block leaves both the position list and the position-to-object map.
        Assert.DoesNotContain(top, scenes.blockPositions.Value);
        Assert.False(scenes.posToBlock.Value.ContainsKey(top));
        Assert.True(scenes.posToBlock.Value[top + Vector3Int.down].activeSelf);
        Assert.Equal(1, assets.blocksBroken.Value);
    }

    [Fact]
    public void SelectingAWorldRebuildsTheCubeAtItsSize()
    {
        NewWorld stone = GameAssets.Asset<NewWorld>("Stone");
        stone.size = 3;
        // worldBlock starts null and is only given scenes.blockPrefab once ToUpgrades has built
        // the scenes; the spawn zones and break sprites are borrowed from the default world.
        stone.worldBlock = null;
        stone.spawnZones = assets.world.spawnZones;
        stone.breakSprites = assets.world.breakSprites;
        assets.currentWorld.array = new[] { assets.world, stone };
        GameScenes scenes = Program.ToUpgrades(assets);
        stone.worldBlock = scenes.blockPrefab;
        // The default world is still the one in use, so the count is 64.
        Assert.Equal(64, scenes.blockPositions.Value.Count);

        assets.currentWorld.SelectWorld(CurrentWorld.Worlds.Stone);
        // The rebuild runs over frames, so the test waits until SpawnBlocks stops loading before
        // counting 3 x 3 x 3 = 27 blocks.
        Program.Wait(() => !SpawnBlocks.instance.loading, "the new cube");
        Assert.Equal(27, scenes.blockPositions.Value.Count);
        Assert.Equal(27, scenes.posToBlock.Value.Count);
        Assert.Equal(3, assets.cubeLength.Value);
    }

    [Fact]
    public void AClickOverAColumnFiresAPistolBulletThatDamagesTheTopBlock()
    {
        GameScenes scenes = Program.EnterMine(assets);
        var column = new Vector2Int(2, 1);
        // Column (2, 1) maps to the top block (2, 0, 1).
        BlockHealth top = BlockManager.Instance.GetBlock(new Vector3Int(2, 0, 1)).GetComponent<BlockHealth>();
        assets.pistolData.damage = 1;
        Program.Aim(scenes, column);
        Host.Frame();

        Host.Press("<Mouse>/leftButton");
        Host.Frame();
        Host.Release("<Mouse>/leftButton");
        // currentNumber reads 79 as soon as the press is handled, before the bullet lands; the
        // bullet starts at height 5 over the aimed column.
        Assert.Equal(79, assets.pistol.currentNumber);
        BulletMove bullet = Object.FindFirstObjectByType<BulletMove>();
        Assert.Equal(new Vector3(2, 5, 1), bullet.transform.position);

        // With damage 1 a fresh block goes from 3 to 2; up to 100 frames are allowed for the hit,
        // and after it no bullet object is left.
        Assert.True(Host.RunUntil(() => Inspector.Get<float>(top, "currentHealth") < 3, 100));
        Assert.Equal(2, Inspector.Get<float>(top, "currentHealth"));
        Assert.Null(Object.FindFirstObjectByType<BulletMove>());
        Assert.Equal(79, assets.pistol.actualNumber);
    }

    [Fact]
    public void AHeldLaserDamagesEveryBlockInItsColumn()
    {
        // The test stops at the upgrade screen so the laser weapon and its prefab can be wired up
        // before EnterMine takes them.
        GameScenes scenes = Program.ToUpgrades(assets);
        WeaponPrefData laserData = GameAssets.Asset<WeaponPrefData>("LaserData");
        laserData.damage = 1;
        laserData.lazerRate = 0.1f;
        NewWeapon laser = GameAssets.Asset<NewWeapon>("Laser");
        // Inspector.Set assigns the laser's fields by name; its single target at offset zero is
        // why only the aimed column is hit.
        Inspector.Set(laser, ("weaponPrefData", laserData), ("weaponManager", assets.weaponsEquipped), ("isLazer", true),
            ("lazerType", NewWeapon.LazerType.Red), ("number", 10), ("fireRate", 0.1f));
        laser.targets.Add(Vector2Int.zero);
        var prefab = new GameObject("Laser");
        // The prefab stays inactive and is kept across scene loads with DontDestroyOnLoad, since
        // the mine is entered after it is made.
        prefab.SetActive(false);
        Object.DontDestroyOnLoad(prefab);
        // damageLayer holds only the block layer bit; LazerState is a non-public nested enum, so
        // its Through value is found by reflection and Enum.Parse.
        Host.Build(() => scenes.Add<LazerScript>(prefab, ("damageLayer", (LayerMask)(1 << GameScenes.BlockLayer)), ("weaponPrefData", laserData),
            ("weapon", laser), ("ammoLast", 1f), ("poolLazers", scenes.lazerPool), ("lazerParticles", scenes.hitParticles), ("maxRange", 10),
            ("cubeLength", assets.cubeLength), ("lazerState", System.Enum.Parse(typeof(LazerScript).GetNestedType("LazerState", System.Reflection.BindingFlags.NonPublic), "Through"))));
        laser.prefab = prefab;
        Program.EnterMine(scenes, laser);

        Program.Aim(scenes, new Vector2Int(1, 2));
        Host.Frame();
        Host.Press("<Mouse>/leftButton");
        // Aim (1, 2) covers the four blocks from (1, 0, 2) down to (1, -3, 2); the button is held
        // with no release, and all four must drop below 3 within 50 frames.
        BlockHealth[] column = Enumerable.Range(0, 4).Select(y => BlockManager.Instance.GetBlock(new Vector3Int(1, -y, 2)).GetComponent<BlockHealth>()).ToArray();
        Assert.True(Host.RunUntil(() => column.All(b => Inspector.Get<float>(b, "currentHealth") < 3), 50));
        // The neighbouring column keeps its full 3 health.
        Assert.Equal(3, Inspector.Get<float>(BlockManager.Instance.GetBlock(new Vector3Int(2, 0, 2)).GetComponent<BlockHealth>(), "currentHealth"));
    }

    [Fact]
    public void KeyTwoSwitchesToTheSecondWeapon()
    {
        assets.weaponsEquipped.maxEquipped = 2;
        GameScenes scenes = Program.EnterMine(assets);
        // maxEquipped is set again after EnterMine so two slots are allowed when the bomb is
        // equipped.
        assets.weaponsEquipped.maxEquipped = 2;
        assets.bomb.EquipWeapon();
        // The bomb is given 5 rounds, and the pistol stays the selected weapon.
        assets.bomb.actualNumber = 5;
        Assert.Equal(assets.pistol, assets.weaponsEquipped.weaponEquipped);

        Host.Press("<Keyboard>/2");
        Assert.Equal(assets.bomb, assets.weaponsEquipped.weaponEquipped);
        // Only two weapons are equipped, so key 3 leaves the bomb selected.
        Host.Press("<Keyboard>/3");
        Assert.Equal(assets.bomb, assets.weaponsEquipped.weaponEquipped);
    }

    [Fact]
    public void TheRunEndsWhenTheCubeIsEmptiedAndTheCubeGrowsALevel()
    {
        // GameAssets(3) builds a side-3 cube, so a full run breaks 27 blocks and the cube grows to
        // 4 afterwards.
        Program.RunResult result = Program.Run(new GameAssets(3), bomb: false);
        Assert.Equal(27, result.blocksBroken);
        Assert.True(result.oreGained.Sum() > 0);
        Assert.Equal(4, result.cubeSizeAfter);
        Assert.True(System.IO.File.Exists(result.savePath));
    }

    [Fact]
    public void TheShotThatBreaksTheLastBlockEndsTheRunAndTheCubeGrows()
    {
        var cube = new GameAssets(3);
        cube.pistol.startNumber = 27; // a shot for each block
        GameScenes scenes = Program.EnterMine(cube);
        // The columns are copied first so the loop does not walk the live collection while shots
        // land; three shots clear each column's depth of 3, half a second apart.
        foreach (Vector2Int column in scenes.targetPositions.Value.ToArray())
            for (int block = 0; block < 3; block++)
            {
                Program.Aim(scenes, column);
                Host.Frame();
                Host.Press("<Mouse>/leftButton");
                Host.Frame();
                Host.Release("<Mouse>/leftButton");
                Host.RunSeconds(0.5f);
            }
        // The reset flag on runBlocks is read by name once every block is gone; up to 500 frames
        // are allowed for the growth to 4.
        Assert.True(Inspector.Get<bool>(scenes.runBlocks, "reset"));
        Assert.Empty(scenes.blockPositions.Value);
        Assert.True(Host.RunUntil(() => cube.world.size == 4, 500));
    }

    [Fact]
    public void ASecondTripToTheMineRunsLikeTheFirstAndThePrestigeCubeWonIsKept()
    {
        var small = new GameAssets(3);
        // maxSize 3 keeps the cube at side 3 so both runs break 27 blocks, and one prestige cube
        // is counted after the two.
        small.world.maxSize = 3;
        GameScenes scenes = Program.ToUpgrades(small);
        Program.RunResult first = Program.Run(scenes, bomb: false), second = Program.Run(scenes, bomb: false);
        Assert.Equal((27, 27), (first.blocksBroken, second.blocksBroken));
        Assert.Equal(1, small.prestigeCubes.Value);
        // Compared with != null because Unity's overloaded equality reports a destroyed camera as
        // null.
        Assert.True(scenes.cam != null);
        Assert.Empty(Host.Exceptions);
    }
}
