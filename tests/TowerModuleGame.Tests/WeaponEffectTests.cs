/*
 * Tests drone, fire and orb weapons by building their data, prefabs and scripts at runtime, then
 * entering the mine, aiming and clicking through the same input path the player uses. Host steps
 * frames until an effect finishes, and the test checks block health, drone positions and fire
 * counts. The helpers chain together: Data prepares a WeaponPrefData asset, Weapon wraps it in a
 * NewWeapon with ten shots, and Falling attaches a BulletMove subtype with the fields every
 * falling script shares. Drone adds a DroneMove and links it both ways with its crash BulletMove.
 * In these assertions each block starts with 3 health.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 9f-9h: drones, fire, support blocks and orbs, each fired through Bullets as the player does.
public class WeaponEffectTests : GameTest
{
    /// <summary>
    /// Passed as damageLayer and blockLayer, so hits and lookups only consider the block layer.
    /// </summary>
    static readonly LayerMask Blocks = 1 << GameScenes.BlockLayer;
    readonly GameAssets assets = new GameAssets();
    readonly GameScenes scenes;

    /// <summary>
    /// xUnit makes a new instance for each test, so every test gets fresh assets and scenes.
    /// </summary>
    public WeaponEffectTests() => scenes = Program.ToUpgrades(assets);

    [Fact]
    public void ADroneFliesDownOverItsColumnShootsTheBlocksUnderItMovesOnAndCrashesWhenSpent()
    {
        DroneData data = Data<DroneData>("LaserDrone", 1);
        data.explodeRadius = 1;
        data.lazerPenetration = 2;
        GameObject laser = Prefab("DroneLaser");
        // positionsArray holds only the zero offset, and the laser uses this test's data, with
        // penetration 2.
        scenes.Add<DroneLazerWeapon>(laser, ("blockLayer", Blocks), ("weaponPrefData", data), ("lightningPool", Lightning()),
            ("positionsArray", new[] { Vector3Int.zero }), ("cubeLength", assets.cubeLength));
        NewWeapon weapon = Drone(data, laser);
        weapon.number = 1;
        // With canRefund off, a spent drone is not handed back, so actualNumber ends at 0.
        weapon.canRefund = false; // its one drone is off the ammo once thrown: the run goes on while it flies
        BlockHealth[] column = Column(1, 2);

        Fire(weapon, new Vector2Int(1, 2));
        // number is 1, so the single throw empties currentNumber.
        Assert.Equal(0, weapon.currentNumber);
        GameObject drone = scenes.dronePositions.Value[new Vector2Int(1, 2)];
        Assert.True(Host.RunUntil(() => Health(column[0]) < 3, 200));
        // The drone hovers at about floatingHeight 2, which the Drone helper sets.
        Assert.Equal(2, drone.transform.position.y, 0.5f);
        // The first shot, two blocks deep at 1 damage, takes the top two blocks from 3 to 2.
        Assert.Equal(new[] { 2f, 2f, 3f, 3f }, column.Select(Health));
        Assert.False(Inspector.Get<bool>(scenes.runBlocks, "reset"));
        Assert.True(Host.RunUntil(() => drone == null, 500));
        // two laser shots, each two blocks deep, then the spent drone's fall on the block its last shot hit
        Assert.Equal(new[] { 2f, 1f, 1f, 1f }, scenes.posToBlock.Value.Values.Select(b => 3 - Health(b.GetComponent<BlockHealth>())).Where(l => l > 0).OrderDescending());
        // Once the drone has crashed, its column entry and the active-weapon list are both
        // cleared.
        Assert.Empty(scenes.dronePositions.positions);
        Assert.Empty(scenes.weaponsActive.Value);
        Assert.Equal(0, weapon.actualNumber);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void DiceAndGunDronesHitTheColumnsUnderThem()
    {
        DroneData diceData = Data<DroneData>("DiceDrone", 1);
        // Start points are the four side faces and full points are the four diagonals, all at y 0.
        diceData.StartDamagePoints = new[] { new Vector3Int(1, 0, 0), new Vector3Int(-1, 0, 0), new Vector3Int(0, 0, 1), new Vector3Int(0, 0, -1) };
        diceData.FullDamagePoints = new[] { new Vector3Int(1, 0, 1), new Vector3Int(1, 0, -1), new Vector3Int(-1, 0, 1), new Vector3Int(-1, 0, -1) };
        diceData.explodeRadius = 4;
        diceData.supportChance = 1; // the blocks a dice bursts on radiate
        diceData.supportData = assets.radiation;
        GameObject dice = Prefab("Dice");
        NewWeapon diceDrone = Drone(diceData, dice);
        Falling<DroneDiceBomb>(dice, diceDrone);

        WeaponPrefData bulletData = Data<WeaponPrefData>("DroneBullet", 1);
        bulletData.moveType = WeaponPrefData.MoveType.bullet;
        BulletPool gun = GameAssets.Asset<BulletPool>("DroneBullets");
        gun.obj = Prefab("DroneBullet");
        gun.number = 5;
        // This drone has no shot prefab, and passing the pool sets isGun on its DroneMove.
        NewWeapon gunDrone = Drone(Data<DroneData>("GunDrone", 1), null, gun);
        Falling<BulletMove>(gun.obj, gunDrone, ("weaponPrefData", bulletData), ("isBullet", true), ("bulletPool", gun));
        gun.CreatePool(scenes.BootObject<ObjectPoolsLoad>().transform);
        BlockHealth diceHit = Block(1, 0, 1), gunHit = Block(2, 0, 2);

        Fire(diceDrone, new Vector2Int(1, 1));
        // Raising maxEquipped to 2 lets the gun drone be equipped next to the dice drone, and key
        // 2 selects it.
        assets.weaponsEquipped.maxEquipped = 2;
        gunDrone.EquipWeapon();
        Host.Press("<Keyboard>/2");
        Program.Aim(scenes, new Vector2Int(2, 2));
        Host.Frame();
        Click();
        // Both drones are in the air at the same time, one over column (1,1) and one over (2,2).
        Assert.Equal(2, scenes.dronePositions.positions.Count);
        Assert.True(Host.RunUntil(() => scenes.dronePositions.positions.Count == 0, 1000));
        // Each hit block sits at the top of the column its drone was sent to.
        Assert.True(Health(diceHit) < 3 && Health(gunHit) < 3);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void FireBurnsTheBlockHitSpreadsToItsNeighboursWhenItBreaksAndEnds()
    {
        NewWeapon weapon = FireBomb();
        // side is the +x neighbour, far is two blocks along x, and below is under hit.
        BlockHealth hit = Block(1, 0, 1), side = Block(2, 0, 1), below = Block(1, -1, 1), far = Block(3, 0, 1);

        Fire(weapon, new Vector2Int(1, 1));
        hit.TakeDamage(1); // hit before: the fire's two ticks break it
        Assert.True(Host.RunUntil(() => FireSound.instance.fireNumber > 0, 100));
        // At first only the hit block burns.
        Assert.Equal(1, FireSound.instance.fireNumber);
        Assert.True(Host.RunUntil(() => hit.destroyed, 100));
        Host.Frame();
        Assert.Equal(5, FireSound.instance.fireNumber); // its four sides, and the block below, revealed
        Assert.True(below.gameObject.activeSelf);
        Assert.True(Host.RunUntil(() => FireSound.instance.fireNumber == 0, 200));
        // fireDuration 2 with fireDamage 1 gives side and below two ticks each, taking them from 3
        // to 1. far stays at 3 because fire only spreads from a block that breaks, and side never
        // breaks.
        Assert.Equal(new[] { 1f, 1f, 3f }, new[] { side, below, far }.Select(Health));
        Assert.False(hit.gameObject.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ABlockThatFireSpreadIntoIsCountedWhenLitAgainSoTheRunWaitsForItsFire()
    {
        NewWeapon weapon = FireBomb();
        // The first of the two bombs lights hit, and the second is saved for the block below.
        weapon.number = 2;
        weapon.canRefund = false;
        BlockHealth hit = Block(1, 0, 1), below = Block(1, -1, 1);
        Fire(weapon, new Vector2Int(1, 1));
        hit.TakeDamage(1);
        Assert.True(Host.RunUntil(() => hit.destroyed && FireSound.instance.fireNumber == 0, 300));
        // The fire that spread left below at 1 health, so one tick of a new fire breaks it.
        Assert.Equal(1, Health(below));

        Click(); // the last bomb, off the ammo once thrown, on the block below: once it is spent only that fire keeps the run going
        // reset only turns true after the relit fire on below has burned out.
        Assert.True(Host.RunUntil(() => Inspector.Get<bool>(scenes.runBlocks, "reset"), 300));
        Assert.True(below.destroyed);
        Assert.Equal(0, FireSound.instance.fireNumber);
    }

    [Fact]
    public void OrbsMakeTheBlocksAroundTheirHitRadiateSoThatTheyTakeMultipliedDamageUntilTheEffectRunsOut()
    {
        // With zero damage the orb itself takes no health, so any loss comes from later TakeDamage
        // calls.
        WeaponPrefData data = Data<WeaponPrefData>("OrbData", 0);
        data.fireRadius = 1;
        GameObject orbs = Prefab("Orbs");
        NewWeapon weapon = Weapon(data, orbs);
        Falling<SupportOrbs>(orbs, weapon, ("supportBlockData", assets.radiation));
        BlockHealth hit = Block(1, 0, 1), side = Block(2, 0, 1), below = Block(1, -1, 1), far = Block(3, 0, 1);
        // hitRenderer is private, so it is read through Inspector to check the overlay.
        Renderer shown = Inspector.Get<Renderer>(side.GetComponent<BlockEffect>(), "hitRenderer");

        Fire(weapon, new Vector2Int(1, 1));
        Assert.True(Host.RunUntil(() => Support(hit) != null, 100));
        Assert.Same(assets.radiation, Support(side));
        // With fireRadius 1, the +x neighbour radiates, but the block below and the block two away
        // do not.
        Assert.Null(Support(below));
        Assert.Null(Support(far));
        Assert.True(shown.enabled);
        Assert.Same(assets.radiation.supportBlockTex, shown.material.GetTexture("_MainTex"));
        Assert.Equal(3, Health(hit));
        side.TakeDamage(1);
        far.TakeDamage(1);
        // The same 1 damage costs the radiating side 2 health, while the plain far block loses
        // only 1.
        Assert.Equal(new[] { 1f, 2f }, new[] { side, far }.Select(Health));

        // Waits ticks × 0.5 seconds plus a small margin, after which the effect is expected to be
        // over.
        Host.RunSeconds(assets.radiation.ticks * 0.5f + 0.05f);
        Assert.Null(Support(side));
        Assert.False(shown.enabled);
        hit.TakeDamage(1);
        // Although hit radiated earlier, it now loses exactly 1, so the multiplier ended with the
        // effect.
        Assert.Equal(2, Health(hit));
        Assert.Empty(Host.Exceptions);
    }

    // A bomb that sets the block it hits on fire: two ticks of one damage, spreading to each side and down when a burning block breaks.
    NewWeapon FireBomb()
    {
        FireData fire = GameAssets.Asset<FireData>("Fire");
        fire.fireDuration = 2;
        fire.fireDamage = 1;
        fire.fireDamageInterval = 0.1f;
        // Chances of 1 make spreading certain on every side and downward, so the counts are
        // deterministic.
        fire.sideChainChance = fire.downChainChance = 1;
        fire.startAnim = "FireStart"; fire.midAnim = "Fire"; fire.endAnim = "FireEnd";
        WeaponPrefData data = Data<WeaponPrefData>("FireBombData", 0);
        // The test expects this radius to light only the block hit.
        data.fireRadius = 0.4f;
        GameObject bomb = Prefab("FireBomb");
        NewWeapon weapon = Weapon(data, bomb);
        Falling<FireWeapon>(bomb, weapon, ("fireData", fire));
        return weapon;
    }

    /// <summary>
    /// Returns null when the block has no active support effect.
    /// </summary>
    static SupportBlockData Support(BlockHealth block) => block.GetComponent<SupportBlockScript>().currentEffect;

    // A prefab: under the prefabs' inactive parent, as an asset is, so that its clones wake.
    GameObject Prefab(string name)
    {
        var go = new GameObject(name);
        // Passing false keeps the local transform, so the new object sits under the same parent as
        // the bullet prefab.
        go.transform.SetParent(scenes.bulletPrefab.transform.parent, false);
        return go;
    }

    /// <summary>
    /// Callers override the fields they need after this, because it resets speed, move type and
    /// animations every time.
    /// </summary>
    T Data<T>(string name, float damage) where T : WeaponPrefData
    {
        T data = GameAssets.Asset<T>(name);
        data.damage = damage;
        data.mainAnim = data.sideAnim = data.blockAnim = assets.blankAnimation;
        data.speed = data.maxSpeed = 10;
        data.moveType = WeaponPrefData.MoveType.explodeImpact;
        return data;
    }

    NewWeapon Weapon(WeaponPrefData data, GameObject prefab)
    {
        // The NewWeapon asset is named after the prefab, and all three counters start at 10.
        NewWeapon weapon = GameAssets.Asset<NewWeapon>(prefab.name);
        weapon.weaponPrefData = data;
        weapon.weaponManager = assets.weaponsEquipped;
        weapon.prefab = prefab;
        weapon.number = weapon.currentNumber = weapon.actualNumber = 10;
        weapon.fireRate = 0.1f;
        weapon.isBomb = weapon.canRefund = weapon.unlocked = true;
        // A single zero target means each click fires at the aimed column only.
        weapon.targets.Add(Vector2Int.zero);
        return weapon;
    }

    // What falls on the cube: a BulletMove, or a weapon built on it.
    T Falling<T>(GameObject go, NewWeapon weapon, params (string, object)[] fields) where T : BulletMove
        => scenes.Add<T>(go, new (string, object)[] { ("damageLayer", Blocks), ("rb", go.AddComponent<Rigidbody>()), ("weaponPrefData", weapon.weaponPrefData),
            ("cubeLength", assets.cubeLength), ("Particles", scenes.bulletPrefab.GetComponent<BulletParticles>()), ("weaponRefunded", weapon) }.Concat(fields).ToArray());

    // A drone: it flies down, shoots its data's prefab (or its gun's bullets), and falls on the cube as a BulletMove once spent.
    NewWeapon Drone(DroneData data, GameObject shot, BulletPool gun = null)
    {
        data.prefab = shot;
        data.descentSpeed = data.droneSpeed = 10;
        // maxAmmo 2 with one shot before each move gives the two laser shots the first test
        // counts.
        data.maxAmmo = 2;
        data.fireRate = 0.1f;
        data.numberShotBeforeMove = 1;
        data.floatingHeight = 2;
        GameObject go = Prefab("Drone");
        NewWeapon weapon = Weapon(data, go);
        weapon.isDrone = true;
        // Falling adds the Rigidbody first, so DroneMove can read the same body through
        // GetComponent.
        BulletMove crash = Falling<BulletMove>(go, weapon, ("isDrone", true));
        DroneMove drone = scenes.Add<DroneMove>(go, ("droneData", data), ("dronePos", scenes.dronePositions), ("rb", go.GetComponent<Rigidbody>()),
            ("cubeLength", assets.cubeLength), ("blocks", Blocks), ("bulletMove", crash), ("isGun", gun != null), ("droneBullets", gun));
        // The crash script needs the DroneMove created after it, so that link is set last.
        Inspector.Set(crash, ("droneScript", drone));
        return weapon;
    }

    // The pools are made as ObjectPoolsLoad makes those it holds, under the boot objects that stay.
    GameObjectPool Lightning()
    {
        GameObjectPool pool = GameAssets.Asset<GameObjectPool>("LightningPool");
        pool.obj = Prefab("Lightning");
        pool.number = 20;
        scenes.Add<LightningEffectScript>(pool.obj, ("lightningPool", pool));
        // Like the gun pool, the pool is created after LightningEffectScript is added to its
        // prefab.
        pool.CreatePool(scenes.BootObject<ObjectPoolsLoad>().transform);
        return pool;
    }

    void Fire(NewWeapon weapon, Vector2Int column)
    {
        // A frame passes after aiming and before the click is pressed.
        Program.EnterMine(scenes, weapon);
        Program.Aim(scenes, column);
        Host.Frame();
        Click();
    }

    static void Click()
    {
        // The button is held for one frame, and its release is processed in the caller's next
        // frame.
        Host.Press("<Mouse>/leftButton");
        Host.Frame();
        Host.Release("<Mouse>/leftButton");
    }

    static BlockHealth Block(int x, int y, int z) => BlockManager.Instance.GetBlock(new Vector3Int(x, y, z)).GetComponent<BlockHealth>();

    /// <summary>
    /// Returns the four blocks from y 0 down to y -3 at (x, z), top first.
    /// </summary>
    static BlockHealth[] Column(int x, int z)
        => Enumerable.Range(0, 4).Select(y => BlockManager.Instance.GetBlock(new Vector3Int(x, -y, z)).GetComponent<BlockHealth>()).ToArray();

    /// <summary>
    /// currentHealth is private, so Inspector reads it by name.
    /// </summary>
    static float Health(BlockHealth block) => Inspector.Get<float>(block, "currentHealth");
}
