// What the game's scenes would hold, built as Unity would load them: GameObjects, their components and
// inspector fields, registered with the stand-in's scenes. The tests build their worlds with it too.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Holds the runtime holders that scene components are wired to and builds each scene's objects;
/// the public component references (cam, saveManager, clickTrans, runBlocks, bullets) stay null
/// until the matching builder has run, which is what the waits in Program test.
/// </summary>
public class GameScenes
{
    public const string StartScene = "StartScene", UpgradesScene = "UpgradesScene", BlockScene = "BlockScene";
    /// <summary>
    /// Every damage and block mask in these scenes is 1 &lt;&lt; BlockLayer, a mask of value 256
    /// that selects layer 8 only.
    /// </summary>
    public const int BlockLayer = 8;

    public readonly GameAssets assets;
    public readonly PosToBlock posToBlock = GameAssets.Asset<PosToBlock>("PosToBlock");
    public readonly HashIntVector3D blockPositions = GameAssets.Asset<HashIntVector3D>("BlockPositions");
    public readonly BlockToPos blockToPos = GameAssets.Asset<BlockToPos>("BlockToPos");
    public readonly Hash2D targetPositions = GameAssets.Asset<Hash2D>("TargetPositions");
    public readonly PerformanceList brokenPositions = GameAssets.Asset<PerformanceList>("BrokenPositions");
    public readonly ListGameObj weaponsActive = GameAssets.Asset<ListGameObj>("WeaponsActive");
    public readonly EmptyEvent resetEvent = GameAssets.Asset<EmptyEvent>("Reset");
    public readonly PlayerInput playerInput = GameAssets.Asset<PlayerInput>("PlayerInput");
    public readonly BulletPool bulletPool = GameAssets.Asset<BulletPool>("BulletPool");
    public readonly ParticlePool hitParticles = GameAssets.Asset<ParticlePool>("HitParticles"),
        blockParticles = GameAssets.Asset<ParticlePool>("BlockParticles"), oreParticles = GameAssets.Asset<ParticlePool>("OreParticles");
    public readonly GameObjectPool aimLazers = GameAssets.Asset<GameObjectPool>("AimLazers");
    public readonly ObjPool lazerPool = GameAssets.Asset<ObjPool>("LazerPool");
    public readonly XZtoGameOBjects spikes = GameAssets.Asset<XZtoGameOBjects>("Spikes"), dronePositions = GameAssets.Asset<XZtoGameOBjects>("DronePositions");
    public readonly SettingsHolder effectVolume = GameAssets.Asset<SettingsHolder>("EffectVolume"), musicVolume = GameAssets.Asset<SettingsHolder>("MusicVolume");
    public readonly BoolHolder resetting = GameAssets.Asset<BoolHolder>("Resetting");
    /// <summary>
    /// Offered to any unset inspector field whose type exactly equals the object's own type;
    /// musicVolume is left out, so an unnamed SettingsHolder field gets effectVolume, and a field
    /// declared as a base type gets nothing from this list.
    /// </summary>
    readonly List<object> shared;
    readonly VolumeProfile blankProfile = GameAssets.Asset<VolumeProfile>("Profile");
    readonly TMP_FontAsset blankFont = GameAssets.Asset<TMP_FontAsset>("Font");

    public Camera cam;
    public GameObject blockPrefab, bulletPrefab;
    public SaveManager saveManager;
    public TransitionManagement transitions;
    public ClickTrans clickTrans;
    public RunBlocks runBlocks;
    public Bullets bullets;

    /// <summary>
    /// The shared list is built before the scenes are registered, since Add reads it in every
    /// build.
    /// </summary>
    public GameScenes(GameAssets assets)
    {
        this.assets = assets;
        shared = new List<object> { posToBlock, blockPositions, blockToPos, targetPositions, brokenPositions, weaponsActive, resetEvent,
            playerInput, bulletPool, assets.currentWorld, assets.weaponsEquipped, assets.oreGainEvent, assets.language, assets.prestige,
            assets.multipliers, assets.refundChance, effectVolume, resetting };
        // Both volumes start at 1, the same startVal the save manager's float settings are given
        // in BuildBoot.
        effectVolume.Value = musicVolume.Value = 1;
        assets.language.fonts = new[] { blankFont };
        // Each scene name is paired with the method that builds that scene's objects; Start loads
        // StartScene by name right after this constructor.
        Host.RegisterScene(StartScene, BuildBoot);
        Host.RegisterScene(UpgradesScene, BuildUpgrades);
        Host.RegisterScene(BlockScene, BuildMine);
    }

    // Loads the start scene as Unity does when the game starts, and runs its first frame.
    public static GameScenes Start(GameAssets assets)
    {
        // The constructor registers the scenes before LoadScene asks for one by name, so this
        // order is needed.
        var scenes = new GameScenes(assets);
        UnityEngine.SceneManagement.SceneManager.LoadScene(StartScene);
        Host.Frame();
        return scenes;
    }

    /// <summary>
    /// FindFirstObjectByType returns the first live component of type T, or null if there is none.
    /// </summary>
    public T BootObject<T>() where T : Component => UnityEngine.Object.FindFirstObjectByType<T>();

    // Adds a component with its inspector fields: those given, the shared assets by their type, and blank
    // placeholders for the art and UI parts that the engine would draw.
    public T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component
    {
        // The named values are applied first and are never overwritten, because the loop below
        // fills only fields that are still null and skips any name listed in fields; a name given
        // with null, as gold in BuildPrefabs, is left unset.
        T component = Inspector.Set(go.AddComponent<T>(), fields);
        // Walks from T up through its base classes and stops before MonoBehaviour, so fields of
        // game base classes are filled but Unity's own are not; DeclaredOnly lists only each
        // level's own fields, so none is visited twice, and the null check ends the walk for a T
        // not derived from MonoBehaviour.
        for (Type t = typeof(T); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (f.GetValue(component) == null && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && !fields.Any(p => p.field == f.Name))
                    f.SetValue(component, shared.FirstOrDefault(s => s.GetType() == f.FieldType) ?? Placeholder(f, go));
        return component;
    }

    object Placeholder(FieldInfo f, GameObject owner)
    {
        Type type = f.FieldType;
        // Only types from the assemblies defining GameObject and TextMeshProUGUI get a value, so a
        // game type that is missing from shared stays null.
        if (type.Assembly != typeof(GameObject).Assembly && type.Assembly != typeof(TextMeshProUGUI).Assembly) return null;
        if (type == typeof(AudioClip)) return assets.blankClip;
        // IsAssignableFrom lets Texture2D and any other Texture subclass take the one blank
        // texture, while the other checks need the exact type.
        if (typeof(Texture).IsAssignableFrom(type)) return assets.blankTexture;
        if (type == typeof(Sprite)) return assets.blankSprite;
        if (type == typeof(AnimationClip)) return assets.blankAnimation;
        if (type == typeof(VolumeProfile)) return blankProfile;
        if (type == typeof(TMP_FontAsset)) return blankFont;
        // BuildBoot assigns cam before its first Add, so every later build finds the main camera
        // here.
        if (type == typeof(Camera)) return cam;
        // A GameObject field gets a new empty child of the owner, named after the field.
        if (type == typeof(GameObject)) return Child(owner, f.Name);
        // Abstract component types and types that are not components stay null, since AddComponent
        // needs a concrete Component type.
        if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
        // The child is created with a RectTransform so that UI components can sit on it; a
        // Transform or RectTransform field gets that transform instead of a new component, since a
        // GameObject holds only one.
        GameObject child = Child(owner, f.Name, typeof(RectTransform));
        return type == typeof(RectTransform) || type == typeof(Transform) ? child.transform : child.AddComponent(type);
    }

    /// <summary>
    /// MineReset's display fields take these GameObjects whole, while each ore-to-bar button takes
    /// only the Animator.
    /// </summary>
    static GameObject Animated(GameObject parent, string name)
    {
        GameObject go = Child(parent, name, typeof(RectTransform));
        go.AddComponent<Animator>();
        return go;
    }

    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var go = new GameObject(name, components);
        // With worldPositionStays false, the child keeps its local position of zero under the
        // parent instead of its world position.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    // The start scene: the objects that stay for the whole game (each keeps itself with DontDestroyOnLoad),
    // the camera, and the prefabs that the pools and the cube are made from.
    public void BuildBoot()
    {
        GameAssets a = assets;
        // The MainCamera tag is what Camera.main looks for, and the 90-degree turn about X points
        // the camera straight down at the cube's top, which Program's Aim relies on when it maps
        // columns to screen points.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        cam = camera.AddComponent<Camera>();
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        Add<CameraShake>(camera, ("cam", camera.transform));
        // Prefabs are built before the boot components are added, so the world's block and the
        // pools' objects are already assigned by then.
        BuildPrefabs();

        var go = new GameObject("SaveManager");
        // unlockables passes the world, both weapons and both ores as UnlockedClass; the
        // AchievementDebugger is added to this same object and passed in directly, so Placeholder
        // does not make a child for it.
        saveManager = Add<SaveManager>(go,
            ("saveActive", true), ("upgradesScene", UpgradesScene), ("autoInterval", 30f),
            ("unlockables", new UnlockedClass[] { a.world, a.pistol, a.bomb, a.copper, a.iron }),
            ("weapons", new[] { a.pistol, a.bomb }), ("weaponPrefs", new[] { a.pistolData, a.bombData }),
            ("bombWeapons", new[] { a.bombData }), ("worlds", new[] { a.world }), ("ores", a.ores),
            ("converters", new[] { a.converter }), ("pistol", a.pistol), ("cameraStartZoom", 5f),
            ("blocksBroken", a.blocksBroken), ("upgradesUnlocked", a.upgradesUnlocked), ("cubesUnlocked", a.cubesUnlocked),
            ("achievementDebugger", go.AddComponent<AchievementDebugger>()), ("blueLazer", a.blueLazer),
            ("cubeMultiplier", a.cubeMultiplier), ("currentTip", a.currentTip),
            ("floatSettings", new[] { new SettingFloats { settingName = "effects", holder = effectVolume, startVal = 1 },
                new SettingFloats { settingName = "music", holder = musicVolume, startVal = 1 } }));
        // RunSave sits beside SaveManager, and Program reaches it through
        // saveManager.GetComponent<RunSave>().
        go.AddComponent<RunSave>();
        new GameObject("Steam").AddComponent<SteamIntegration>();
        // NewInput gets the same PlayerInput instance that shared gives to any other PlayerInput
        // field.
        Add<NewInput>(new GameObject("Input"), ("input", playerInput));
        Add<SoundManager>(new GameObject("SoundManager"),
            ("sounds", new[] { new Sound { audioClip = a.blankClip, volume = 1, pitch = 1, group = MixerGroup.Group.None } }),
            ("loopSounds", new[] { new LoopSound { loopClip = a.blankClip, volume = 1 } }),
            ("repeatSounds", new[] { new RepeatSound { clip = a.blankClip, volume = 1 } }),
            ("groups", new[] { new MixerGroup { group = MixerGroup.Group.None, soundThreshold = 1000 } }), ("effectVol", effectVolume));
        var music = new GameObject("Music");
        MusicManager musicManager = Add<MusicManager>(music, ("audioSource", music.AddComponent<AudioSource>()),
            ("musicVol", musicVolume), ("worlds", new[] { a.world }),
            ("upgradeScene", UpgradesScene), ("mineScene", BlockScene), ("mainMenu", StartScene), ("upgradeVol", 1f));
        // The three scene names are the same constants registered in the constructor.
        transitions = Add<TransitionManagement>(new GameObject("Transitions"), ("transRate", 2000f), ("fadeTime", 0.2f),
            ("upgradeScene", UpgradesScene), ("mineScene", BlockScene), ("mainMenuScene", StartScene), ("cam", cam),
            ("musicManager", musicManager), ("bulletPool", bulletPool));

        // SpawnBlocks and BlockManager share this object and the Cube child; the grid sprite child
        // starts inactive.
        var blocks = new GameObject("Blocks");
        var cube = Child(blocks, "Cube");
        Add<SpawnBlocks>(blocks, ("blockParent", cube.transform), ("cubeLength", a.cubeLength));
        var grid = Child(blocks, "Grid");
        var gridSprite = Child(blocks, "GridSprite");
        gridSprite.SetActive(false);
        Add<BlockManager>(blocks, ("blocks", cube), ("gridParent", grid), ("gridSprite", gridSprite));

        // ObjectPoolsLoad and LazerManager get the same pool assets, so both work on one set of
        // pools, whose objects BuildPrefabs assigned.
        var pools = new GameObject("Pools");
        Add<ObjectPoolsLoad>(pools, ("bulletPools", new[] { bulletPool }), ("objPools", new[] { lazerPool }),
            ("gameObjectPools", new[] { aimLazers }), ("particlePools", new[] { hitParticles, blockParticles, oreParticles }));
        Add<LazerManager>(pools, ("lazerPools", new[] { lazerPool }), ("bulletPools", new[] { bulletPool }),
            ("gameObjectPools", new[] { aimLazers }), ("particlePools", new[] { hitParticles, blockParticles, oreParticles }), ("particleTime", 0.5f));
        Add<Furnaces>(new GameObject("Furnaces"));
        Add<FirstTrans>(new GameObject("PlayButton"));
    }

    // Prefabs are assets: kept out of every scene's life, under one inactive object.
    void BuildPrefabs()
    {
        GameAssets a = assets;
        var prefabs = new GameObject("Prefabs");
        // An inactive parent makes every child inactive in the hierarchy, so their components'
        // Awake does not run and they do not update, while DontDestroyOnLoad keeps them through
        // scene loads.
        prefabs.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(prefabs);

        blockPrefab = Child(prefabs, "Block");
        // Layer 8 is what every damage mask here selects, so only objects on the block layer match
        // it.
        blockPrefab.layer = BlockLayer;
        BoxCollider collider = blockPrefab.AddComponent<BoxCollider>();
        Renderer renderer = blockPrefab.AddComponent<MeshRenderer>();
        // SupportBlockScript and BlockEffect refer to each other, so the support script is added
        // first and gets its blockEffect once the effect exists.
        SupportBlockScript support = Add<SupportBlockScript>(blockPrefab, ("supportDatas", new[] { a.radiation }));
        BlockEffect effect = Add<BlockEffect>(blockPrefab, ("supportBlockScript", support));
        Inspector.Set(support, ("blockEffect", effect));
        BlockDrop drop = Add<BlockDrop>(blockPrefab, ("supportBlockScript", support), ("gold", null));
        // blocksBroken here is the shared list of broken positions, while brokenBlocks is the
        // IntHolder counter that Program reads before and after a run.
        BlockHealth health = Add<BlockHealth>(blockPrefab, ("r", renderer), ("coll", collider), ("blockEffect", effect), ("blocksBroken", brokenPositions),
            ("supportBlockScript", support), ("blockDrop", drop), ("brokenBlocks", a.blocksBroken), ("blockPos", blockPositions));
        // FireScript needs the health component and health needs FireScript, so FireScript is made
        // inside this Set call, after health exists; sideBlocks are the four neighbours in x and
        // z, with no y offset.
        Inspector.Set(health, ("fireScript", Add<FireScript>(blockPrefab, ("blockHealth", health), ("blockEffect", effect),
            ("sideBlocks", new[] { new Vector3Int(1, 0, 0), new Vector3Int(-1, 0, 0), new Vector3Int(0, 0, 1), new Vector3Int(0, 0, -1) }))));
        a.world.worldBlock = blockPrefab;

        GameObject particlePrefab = Child(prefabs, "Particles");
        particlePrefab.AddComponent<ParticleSystem>();
        particlePrefab.AddComponent<ParticleSystemRenderer>();
        // One particle prefab serves all three particle pools, each sized 30.
        foreach (ParticlePool pool in new[] { hitParticles, blockParticles, oreParticles }) { pool.obj = particlePrefab; pool.number = 30; }

        bulletPrefab = Child(prefabs, "Bullet");
        // (LayerMask)(1 << 8) is the mask 256, which selects layer 8 only.
        BulletParticles particles = Add<BulletParticles>(bulletPrefab, ("damageLayer", (LayerMask)(1 << BlockLayer)), ("hitParticles", hitParticles));
        BulletMove move = Add<BulletMove>(bulletPrefab, ("damageLayer", (LayerMask)(1 << BlockLayer)), ("rb", bulletPrefab.AddComponent<Rigidbody>()),
            ("weaponPrefData", a.pistolData), ("cubeLength", a.cubeLength), ("Particles", particles), ("isBullet", true),
            ("onReset", resetEvent), ("weaponRefunded", a.pistol));
        SniperScript sniper = Add<SniperScript>(bulletPrefab);
        // SniperScript starts disabled; BulletSwitcher is handed it together with BulletMove.
        sniper.enabled = false;
        Add<BulletSwitcher>(bulletPrefab, ("bullets", new[] { a.pistolData }), ("weapons", new[] { a.pistol }), ("bulletMove", move), ("sniperScript", sniper));
        // The bomb prefab reuses the bullet's BulletParticles component as its Particles.
        var bomb = Child(prefabs, "Bomb");
        Add<BombScript>(bomb, ("damageLayer", (LayerMask)(1 << BlockLayer)), ("rb", bomb.AddComponent<Rigidbody>()), ("weaponPrefData", a.bombData),
            ("cubeLength", a.cubeLength), ("Particles", particles), ("onReset", resetEvent), ("weaponRefunded", a.bomb));
        // The bomb weapon gets its prefab here, while the pistol's bullets come from bulletPool,
        // whose object is the bullet prefab.
        a.bomb.prefab = bomb;
        bulletPool.obj = bulletPrefab;
        bulletPool.number = 30;
        bulletPool.isBullet = true;
    }

    // The upgrade screen: the cube is loaded for the current world, and the button into the mine.
    public void BuildUpgrades()
    {
        // clickTrans stays null until this runs, and ToUpgrades waits on it.
        Add<LoadCubes>(new GameObject("LoadCubes"));
        clickTrans = Add<ClickTrans>(new GameObject("MineButton"));
    }

    // The mine: the run, the aiming and firing, the weapon switch, the end of a run and the ore pop-ups.
    public void BuildMine()
    {
        GameAssets a = assets;
        var mine = new GameObject("Mine");
        Add<FireSound>(mine);
        Add<LazerSound>(mine);
        Add<ParticleBurst>(mine, ("blockParticles", blockParticles), ("oreParticles", oreParticles), ("burstTime", 0.5f));
        // pivot and mainCam are the same camera made in BuildBoot; threshold and height each hold
        // one value.
        MoveCam moveCam = Add<MoveCam>(mine, ("pivot", cam.gameObject), ("mainCam", cam), ("cubeLength", a.cubeLength),
            ("threshold", new float[] { 100 }), ("height", new float[] { 20 }));
        // This one mask serves as both the damage mask and the block mask.
        LayerMask blocks = 1 << BlockLayer;
        // The four target children are plain GameObjects under Mine; autoToggle, greyGrid and
        // skyBoxOnly are new BoolHolders made in each build rather than shared ones.
        bullets = Add<Bullets>(mine, ("cam", cam), ("damageLayer", blocks), ("blockLayer", blocks), ("cubeLength", a.cubeLength),
            ("target", Child(mine, "Target")), ("greenTarget", Child(mine, "GreenTarget")), ("blockTarget", Child(mine, "BlockTarget")),
            ("greenBlockTarget", Child(mine, "GreenBlockTarget")), ("spikes", spikes), ("dronePos", dronePositions),
            ("poolLazers", lazerPool), ("aimLazers", aimLazers), ("reset", resetEvent), ("offset", 1f),
            ("autoToggle", GameAssets.Asset<BoolHolder>("Auto")), ("greyGrid", GameAssets.Asset<BoolHolder>("GreyGrid")),
            ("skyBoxOnly", GameAssets.Asset<BoolHolder>("SkyBoxOnly")), ("redLazers", new LazerArray()), ("blueLazers", new LazerArray()), ("yellowLazers", new LazerArray()));
        CurrentWeapon currentWeapon = Add<CurrentWeapon>(mine, ("shootScript", bullets), ("onReset", resetEvent));
        // One contract per ore, in the order of a.ores, each on a child named after the ore, such
        // as CopperContract; ToArray runs the Select at once, so the components exist before
        // NewOreManagement receives them.
        TextContract[] contracts = a.ores.Select(ore => Add<TextContract>(Child(mine, ore.name + "Contract"), ("ore", ore))).ToArray();
        NewOreManagement oreManager = Add<NewOreManagement>(mine, ("contracts", contracts), ("ores", a.ores));
        // Each ore's button makes its own ToBarAnimator child, and all of these children share
        // that name.
        OreToBarButton[] oreToBar = a.ores.Select(ore => Add<OreToBarButton>(Child(mine, ore.name + "ToBar"), ("animator", Animated(mine, "ToBarAnimator").GetComponent<Animator>()))).ToArray();
        // MineReset takes the per-ore buttons in the same ore order, along with one animated child
        // for each of its display parts.
        MineReset mineReset = Add<MineReset>(mine, ("oreToBarDisplays", oreToBar), ("slider", Animated(mine, "Slider")), ("AmountMinedText", Animated(mine, "AmountMined")),
            ("fillTime", 0.2f), ("oreExtracted", Animated(mine, "OreExtracted")), ("nothingText", Animated(mine, "NothingText")),
            ("oreInfo", Animated(mine, "OreInfo")), ("listOres", a.ores), ("world", a.currentWorld), ("blockPositions", blockPositions),
            ("cubesUnlocked", a.cubesUnlocked), ("cubesMultiplier", a.cubeMultiplier), ("prestigeCubes", a.prestigeCubes));
        // runBlocks is assigned last, after every component it is handed, so a non-null runBlocks
        // means the mine is fully built.
        runBlocks = Add<RunBlocks>(mine, ("mainCam", cam), ("cam", moveCam), ("weaponsScript", bullets), ("resetScript", mineReset),
            ("resetTime", 1f), ("contracts", contracts), ("weapons", a.weaponsEquipped), ("startSize", 5f), ("delayTime", 0.2f),
            ("spikes", spikes), ("dronePos", dronePositions), ("blocksBroken", brokenPositions), ("posToBlocks", posToBlock),
            ("blockPos", blockPositions), ("oreManager", oreManager), ("currentWeapon", currentWeapon), ("resetClicked", resetEvent),
            ("postVolume", Child(mine, "PostVolume").AddComponent<Volume>()), ("volume", Child(mine, "Volume").AddComponent<Volume>()));
    }
}
