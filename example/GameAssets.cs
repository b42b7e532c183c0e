// The data that the game's asset files would hold: one world with two spawn zones and two ores, the pistol
// and one bomb weapon, and the holders and events that the scripts share. Missing art is a blank placeholder.
using UnityEngine;

/// <summary>
/// Field initializers run before the constructor body, so every holder declared with one
/// (currentWorld, multipliers, oreGainEvent, weaponsEquipped and the rest) already exists when the
/// constructor's helpers link ores and weapons to them.
/// </summary>
public class GameAssets
{
    /// <summary>
    /// One blank instance of each art type is reused by every ore, world and weapon that needs art,
    /// and GameScenes hands these same instances to any component field of that type left unset.
    /// </summary>
    public readonly Texture blankTexture = new Texture2D();
    public readonly Sprite blankSprite = new Sprite();
    public readonly AudioClip blankClip = new AudioClip();
    public readonly AnimationClip blankAnimation = new AnimationClip();

    /// <summary>
    /// Each Asset call makes a new in-memory ScriptableObject under the given name, so two
    /// GameAssets instances never share a holder.
    /// </summary>
    public readonly CurrentLanguage language = Asset<CurrentLanguage>("CurrentLanguage");
    public readonly OreMultipliers multipliers = Asset<OreMultipliers>("OreMultipliers");
    public readonly PrestigeLevel prestige = Asset<PrestigeLevel>("PrestigeLevel");
    public readonly RefundChance refundChance = Asset<RefundChance>("RefundChance");
    public readonly OreGainEvent oreGainEvent = Asset<OreGainEvent>("OreGainEvent");
    public readonly CurrentWorld currentWorld = Asset<CurrentWorld>("CurrentWorld");
    public readonly WeaponsEquipped weaponsEquipped = Asset<WeaponsEquipped>("WeaponsEquipped");
    public readonly IntHolder blocksBroken = Asset<IntHolder>("BlocksBroken"), upgradesUnlocked = Asset<IntHolder>("UpgradesUnlocked"),
        cubesUnlocked = Asset<IntHolder>("CubesUnlocked"), cubeMultiplier = Asset<IntHolder>("CubeMultiplier"),
        currentTip = Asset<IntHolder>("CurrentTip"), cubeLength = Asset<IntHolder>("CubeLength");
    public readonly FloatHolder copper, iron;
    public readonly FloatHolder[] ores;
    public readonly NewWorld world;
    public readonly WeaponPrefData pistolData, bombData, blueLazer;
    public readonly NewWeapon pistol, bomb;
    public readonly CashConverters converter;
    public readonly SupportBlockData radiation = Asset<SupportBlockData>("Radiation");
    public readonly FloatHolder prestigeCubes = Asset<FloatHolder>("PrestigeCubes");

    /// <summary>
    /// worldSize sets both the start and current size, and maxSize is two more: the default 4 gives
    /// size 4 and maxSize 6.
    /// </summary>
    public GameAssets(int worldSize = 4)
    {
        // Ore ids start at 1; only copper is marked unlocked here, and iron keeps the default
        // value of its unlocked field.
        copper = Ore("Copper", 1, new Color(0.8f, 0.5f, 0.2f, 1));
        iron = Ore("Iron", 2, new Color(0.6f, 0.6f, 0.6f, 1));
        ores = new[] { copper, iron };
        copper.unlocked = true;

        world = Asset<NewWorld>("Dirt");
        world.World = CurrentWorld.Worlds.Dirt;
        world.startSize = world.size = worldSize;
        world.maxSize = worldSize + 2;
        world.startHealth = 3;
        world.oreMultiplier = 1;
        // One multiple per ore, each at 1, so neither ore is weighted over the other in this
        // world.
        world.oreMultiples = new[] { new SingleOreMultiple { ore = copper, multiplier = 1 }, new SingleOreMultiple { ore = iron, multiplier = 1 } };
        world.breakSprites = new[] { blankTexture, blankTexture, blankTexture, blankTexture };
        world.hit = world.explode = blankClip;
        world.unlocked = true;
        // startSpawnZone and spawnZones are the same array object, so a change to one zone shows
        // in both; the first zone is size 2 with copper at 0.5, and the second spans worldSize
        // with copper at 0.3 and iron at 0.4.
        world.startSpawnZone = world.spawnZones = new[]
        {
            Zone(2, (copper, 0.5f)),
            Zone(worldSize, (copper, 0.3f), (iron, 0.4f)),
        };
        currentWorld.array = new[] { world };
        currentWorld.worldSelected = CurrentWorld.Worlds.Dirt;

        pistolData = Asset<WeaponPrefData>("PistolData");
        // Each chained assignment makes the current value equal the start or max value: damage and
        // startDamage are both 3, and speed and maxSpeed are both 20.
        pistolData.damage = pistolData.startDamage = 3;
        pistolData.speed = pistolData.maxSpeed = 20;
        pistolData.moveType = WeaponPrefData.MoveType.bullet;
        pistolData.bulletType = WeaponPrefData.BulletType.pistol;
        // A single zero offset, whereas the bomb below lists the zero offset and its four
        // neighbours along x and z, a plus shape of five cells.
        pistolData.StartDamagePoints = new[] { Vector3Int.zero };

        bombData = Asset<WeaponPrefData>("BombData");
        bombData.damage = bombData.startDamage = 3;
        bombData.speed = bombData.maxSpeed = 10;
        bombData.moveType = WeaponPrefData.MoveType.explodeImpact;
        bombData.StartDamagePoints = new[] { Vector3Int.zero, new Vector3Int(1, 0, 0), new Vector3Int(-1, 0, 0), new Vector3Int(0, 0, 1), new Vector3Int(0, 0, -1) };

        blueLazer = Asset<WeaponPrefData>("BlueLazer");

        // isBullet and isBomb are set after Weapon returns, since that helper fills only what the
        // two weapons share.
        pistol = Weapon("Pistol", pistolData, 80);
        pistol.isBullet = true;
        bomb = Weapon("Bomb", bombData, 20);
        bomb.isBomb = true;

        radiation.supportBlockType = SupportBlockData.SupportBlockType.Radiation;
        // Current and start values are again set equal: the effect multiplier and ticks both start
        // at 2.
        radiation.effectMultiplier = radiation.startEffectMultiplier = 2;
        radiation.ticks = radiation.startTicks = 2;
        radiation.effectAnim = Host.Clip("Radiation", 0.5f);
        radiation.supportBlockTex = new Texture2D();

        converter = Asset<CashConverters>("CopperConverter");
        multipliers.oreDrop = multipliers.oreCollection = multipliers.oreCritMultiplier = multipliers.barConversion = multipliers.oreTime = 1;
        multipliers.goldAmount = 1;
    }

    /// <summary>
    /// The name given here is the object's Unity name, which GameScenes reuses to name children,
    /// such as CopperContract for the copper ore.
    /// </summary>
    public static T Asset<T>(string name) where T : ScriptableObject
    {
        T asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }

    /// <summary>
    /// An instance method, not static, because it links each ore to this instance's currentWorld,
    /// multipliers and oreGainEvent, all of which exist before the constructor calls it.
    /// </summary>
    FloatHolder Ore(string name, int id, Color color)
    {
        FloatHolder ore = Asset<FloatHolder>(name);
        ore.id = id;
        ore.color = color;
        ore.world = currentWorld;
        ore.multipliers = multipliers;
        ore.oreGainEvent = oreGainEvent;
        ore.oreDrop = ore.oreCollection = ore.oreCritMultiplier = ore.barConversion = 1;
        ore.oreTime = 1;
        ore.oreTex = blankTexture;
        return ore;
    }

    /// <summary>
    /// The params tuple array lets each call list any number of (ore, chance) pairs, and one Cube
    /// is made per pair in the same order; with no pairs the zone gets an empty cubes array.
    /// </summary>
    static SpawnZone Zone(int size, params (FloatHolder ore, float chance)[] cubes)
    {
        var zone = new SpawnZone { zoneSize = size, cubes = new Cube[cubes.Length] };
        for (int i = 0; i < cubes.Length; i++) zone.cubes[i] = new Cube { ore = cubes[i].ore, spawnZoneChance = cubes[i].chance };
        return zone;
    }

    /// <summary>
    /// number, startNumber, currentNumber and actualNumber all start equal; startTargets is a new
    /// array holding the origin, while the origin is added to the targets list the weapon already
    /// holds, so that list must exist before this call.
    /// </summary>
    NewWeapon Weapon(string name, WeaponPrefData data, int number)
    {
        NewWeapon weapon = Asset<NewWeapon>(name);
        weapon.weaponPrefData = data;
        // Both weapons point at the same WeaponsEquipped instance held by this GameAssets.
        weapon.weaponManager = weaponsEquipped;
        weapon.number = weapon.startNumber = weapon.currentNumber = weapon.actualNumber = number;
        weapon.startTargets = new[] { Vector2Int.zero };
        weapon.targets.Add(Vector2Int.zero);
        weapon.fireRate = 0.1f;
        weapon.canRefund = true;
        weapon.unlocked = true;
        return weapon;
    }
}
