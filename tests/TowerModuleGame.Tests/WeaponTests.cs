using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs 9b, 9c, 9e: bombs, spikes and mines, lightning, fired through Bullets as the player fires them at the middle
// column of a cube of 5 whose blocks have 10 health. A pattern: what each block lost, by offset from the block hit.
public class WeaponTests : GameTest
{
    const float Health = 10;
    /// <summary>
    /// Hit is the middle column of a 5-wide cube, (2,0,2), on its top layer. Offsets are taken from
    /// it in x and z only, so y runs from 0 down to -4.
    /// </summary>
    static readonly Vector3Int Hit = new Vector3Int(2, 0, 2), O = Vector3Int.zero, X = V(1, 0, 0), W = V(-1, 0, 0), Far = V(2, 0, 0);
    /// <summary>
    /// Faces are the four sides and the block below, with none above because nothing sits over the
    /// top layer. Two holds the points two away, along x and downward.
    /// </summary>
    static readonly Vector3Int[] Faces = { X, W, V(0, 0, 1), V(0, 0, -1), V(0, -1, 0) }, Two = { Far, V(0, -2, 0) };
    static readonly Vector3Int[] Sides = Faces.Take(4).ToArray();
    static readonly LayerMask Blocks = 1 << GameScenes.BlockLayer;
    readonly GameAssets assets = new GameAssets(5);
    readonly GameScenes scenes;
    readonly GameObject prefabs;
    Dictionary<Vector3Int, BlockHealth> cube;
    WeaponPrefData data;
    NewWeapon weapon;

    public WeaponTests()
    {
        assets.world.startHealth = Health;
        scenes = Program.ToUpgrades(assets);
        prefabs = new GameObject("WeaponPrefabs");
        // An inactive holder keeps the prefab objects and their scripts from running in the scene.
        // DontDestroyOnLoad keeps them through EnterMine.
        prefabs.SetActive(false);
        Object.DontDestroyOnLoad(prefabs);
    }

    static Vector3Int V(int x, int y, int z) => new Vector3Int(x, y, z);
    static Vector3Int[] A(params Vector3Int[] at) => at;
    static Vector3Int[] Box => Square(1).Concat(Square(1, -1)).ToArray();
    static Vector3Int[] Square(int r, int y = 0) => (from x in Enumerable.Range(-r, 2 * r + 1) from z in Enumerable.Range(-r, 2 * r + 1) select V(x, y, z)).ToArray();
    static Vector3Int[] Ring(int r) => Square(r).Where(v => Mathf.Max(Mathf.Abs(v.x), Mathf.Abs(v.z)) == r).ToArray();
    static Vector3Int[] Down(int depth, params Vector3Int[] at) => at.SelectMany(v => Enumerable.Range(0, depth).Select(d => V(v.x, v.y - d, v.z))).ToArray();
    static Vector3Int[] And(Vector3Int[] a, params Vector3Int[] b) => a.Concat(b).ToArray();
    static Vector3Int[] Plus(Vector3Int at) => And(Faces, O).Select(v => v + at).ToArray();

    /// <summary>
    /// Unhurt blocks are left out and the rest are sorted by y, x, z, so equal patterns give equal
    /// strings. "0.#" prints 10 as "10" and 0.238 as "0.2".
    /// </summary>
    static string Text(IEnumerable<KeyValuePair<Vector3Int, float>> lost) => string.Join(" ", lost.Where(p => p.Value > 0).OrderBy(p => (p.Key.y, p.Key.x, p.Key.z))
        .Select(p => $"{p.Key.x},{p.Key.y},{p.Key.z}:{p.Value:0.#}"));
    /// <summary>
    /// A block's loss is Health minus its currentHealth. It is keyed by its offset from Hit in x
    /// and z and by its raw y, so the top layer stays at y 0.
    /// </summary>
    string Lost() => Text(cube.ToDictionary(b => V(b.Key.x - Hit.x, b.Key.y, b.Key.z - Hit.z), b => Health - Inspector.Get<float>(b.Value, "currentHealth")));
    /// <summary>
    /// Points outside the 5-cube (|x| or |z| over 2, y above 0 or at -5 and below) are dropped, as
    /// the blocks there do not exist. Overlapping groups add up, so Plus(O) with Sides gives each
    /// side a loss of 2.
    /// </summary>
    static string Pattern(params (float lost, Vector3Int[] at)[] groups) => Text(groups.SelectMany(g => g.at.Select(v => (v, g.lost)))
        .Where(p => Mathf.Abs(p.v.x) <= 2 && Mathf.Abs(p.v.z) <= 2 && p.v.y <= 0 && p.v.y > -5).GroupBy(p => p.v).ToDictionary(g => g.Key, g => g.Sum(p => p.lost)));

    void Data(params (string, object)[] fields) => Data<WeaponPrefData>(fields);
    void Data<T>(params (string, object)[] fields) where T : WeaponPrefData
    {
        data = GameAssets.Asset<T>(typeof(T).Name);
        // With damage 1, each count in a pattern is a number of hits.
        data.damage = 1;
        data.speed = data.maxSpeed = 20;
        data.moveType = WeaponPrefData.MoveType.explodeImpact;
        // The point lists start empty, so each case shows only the points it sets.
        data.StartDamagePoints = data.FullDamagePoints = new Vector3Int[0];
        Inspector.Set(data, fields);
    }

    // A spike falls until it meets a block, then hits it each tick.
    void SpikeData(params (string, object)[] fields) => SpikeData<WeaponPrefData>(fields);
    /// <summary>
    /// The given fields follow the defaults; 144 relies on this to raise tickNumber from 2 to 3.
    /// </summary>
    void SpikeData<T>(params (string, object)[] fields) where T : WeaponPrefData => Data<T>(new (string, object)[] { ("hitRateSink", 0.1f),
        ("moveType", WeaponPrefData.MoveType.continuousImpact), ("gravityScale", 50f), ("tickNumber", 2f) }.Concat(fields).ToArray());

    // The weapon (aimed at a block if a bomb, else at its targets) and its prefab.
    GameObject Weapon(bool bomb, bool spike = false)
    {
        weapon = Inspector.Set(GameAssets.Asset<NewWeapon>(data.name + "Weapon"), ("weaponPrefData", data), ("weaponManager", assets.weaponsEquipped),
            ("number", 5), ("fireRate", 1f), ("isBomb", bomb), ("isSpike", spike));
        // A zero offset is the aimed column itself.
        weapon.targets.Add(Vector2Int.zero);
        weapon.prefab = new GameObject(data.name);
        weapon.prefab.transform.SetParent(prefabs.transform);
        // Only spikes get a collider, half a block wide, to meet the block they fall on.
        if (spike) weapon.prefab.AddComponent<BoxCollider>().size = Vector3.one * 0.5f;
        return weapon.prefab;
    }

    // A script on the prefab with the fields given and those of the weapon's it has.
    T Part<T>(GameObject prefab, params (string field, object value)[] fields) where T : Component
    {
        var common = new (string, object)[] { ("damageLayer", Blocks), ("blockLayer", Blocks), ("weaponPrefData", data), ("sniperData", data),
            ("lightningData", data), ("data", data), ("cubeLength", assets.cubeLength), ("weaponRefunded", weapon), ("weapon", weapon), ("spikes", scenes.spikes),
            ("delayTime", 0.05f), ("spikeController", prefab.GetComponent<SpikeController>()), ("rb", prefab.GetComponent<Rigidbody>() ?? prefab.AddComponent<Rigidbody>()) };
        // Base types are walked because GetField on a type does not return private fields declared
        // in its base classes.
        FieldInfo Field(System.Type t, string name) => t == null ? null : t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) ?? Field(t.BaseType, name);
        // Given fields override the common ones. A common field is set only where T, or a base
        // type, has a field of that name whose type takes the value.
        var all = fields.Concat(common.Where(c => fields.All(f => f.field != c.Item1) && Field(typeof(T), c.Item1)?.FieldType.IsInstanceOfType(c.Item2) == true));
        T part = null;
        Host.Build(() => part = scenes.Add<T>(prefab, all.ToArray()));
        return part;
    }

    // The spike's controller hands over from its spike script to its bomb script, the gamble spike's last part.
    void Spike(GameObject prefab, System.Func<MonoBehaviour> spike)
    {
        // The controller goes on first so the later parts are handed it through "spikeController".
        SpikeController controller = Part<SpikeController>(prefab, ("sprites", new Sprite[6]), ("bombSpikeball", true));
        MonoBehaviour bomb = Part<GambleSpikeSuicide>(prefab, ("explodeChunk", 8));
        // Only the spike script runs until the controller hands over to the bomb.
        bomb.enabled = false;
        // spike() runs here, after the controller exists, so the spike script is given it too.
        Inspector.Set(controller, ("spikeScript", spike()), ("bombScript", bomb));
    }

    // Into the mine with the weapon; aims at the middle column and clicks once, as the player does; waits till it is spent.
    void Fire(string expected = null)
    {
        Program.EnterMine(scenes, weapon);
        // The blocks are taken after entering the mine and before firing.
        cube = scenes.posToBlock.Value.ToDictionary(p => p.Key, p => p.Value.GetComponent<BlockHealth>());
        Program.Aim(scenes, new Vector2Int(Hit.x, Hit.z));
        // A frame between aiming and pressing, and one between pressing and releasing, make a
        // single click on the aimed column.
        Host.Frame();
        Host.Press("<Mouse>/leftButton");
        Host.Frame();
        Host.Release("<Mouse>/leftButton");
        if (expected != null) Spent(expected);
    }

    /// <summary>
    /// Unity names each instance "(Clone)" after its prefab, so this finds fired weapons still
    /// alive.
    /// </summary>
    bool Gone() => !Object.FindObjectsByType<Transform>(FindObjectsSortMode.None).Any(t => t.gameObject.name == weapon.prefab.name + "(Clone)");

    // The weapon is gone, having hit the blocks in its pattern, leaving no spike in its column.
    void Spent(string expected)
    {
        Assert.True(Host.RunUntil(Gone, 500));
        // Effects still running when the last clone goes have time to land before the loss is
        // read.
        Host.RunSeconds(0.5f);
        Assert.Empty(Host.Exceptions);
        Assert.Equal(expected, Lost());
        Assert.Empty(scenes.spikes.positions);
    }

    // 9b: bombs
    [Fact]
    public void ANukeFallsOnTheBlockUnderTheMouseDamagesItAndItsDamagePointsAndUnlocksWarCriminal()
    {
        // Cleared first, so the unlock checked below comes from this shot.
        new Steamworks.Data.Achievement("War Criminal").Clear();
        Data(("damagePoints", new HashSet<Vector3Int>(Faces)));
        Part<BombScript>(Weapon(true)).gameObject.AddComponent<NukeWeapon>();

        Fire(Pattern((1, Plus(O))));
        Assert.True(AchievementsScript.IsThisAchievementUnlocked("War Criminal"));
    }

    [Theory]
    [InlineData("Flat"), InlineData("Cube"), InlineData("Sphere"), InlineData("Spiral"), InlineData("Circle"), InlineData("Cylinder"),
     InlineData("Cluster"), InlineData("Inferno"), InlineData("FireBomb"), InlineData("Gamble"), InlineData("Drill"), InlineData("Spikeball")]
    public void EachBombDamagesItsShape(string bomb) => Fire(Build(bomb));

    // 9c: spikes and mines
    [Fact]
    public void AGambleSpikeHitsTheBlocksAroundItEachTickThenBlowsUpAndFreesItsColumn()
    {
        SpikeData(("explodeRadius", 1), ("tickNumber", 3f), ("StartDamagePoints", Faces), ("FullDamagePoints", A(Far)));
        GameObject spike = Weapon(true, true);
        Spike(spike, () => Part<GambleSpikeScript>(spike));
        Fire();
        Assert.Equal(new[] { new Vector2Int(2, 2) }, scenes.spikes.positions);

        // two ticks hit all within the gamble radius (1); the third sets off the bomb: the block, its faces, one further point
        Spent(Pattern((2, Square(1)), (1, And(Faces, O, Far))));
    }

    [Theory]
    [InlineData("Spike"), InlineData("GambleScript")]
    public void ASpikeHitsEachTickUntilItIsSpentAndThenFreesItsColumn(string spike) => Fire(Build(spike));

    [Fact]
    public void ASpikeWeaponWithTwoTargetsFiresAtEachFreeOneAndADestroyedSpikeFreesItsColumn()
    {
        SpikeData(("damage", 5f), ("damagePoints", new HashSet<Vector3Int> { X }));
        Part<GambleScript>(Weapon(false, true));
        weapon.canRefund = true;
        weapon.targets.Add(new Vector2Int(1, 0));
        Fire();
        // Both targets are offsets from the aimed column (2,2): (0,0) and (1,0).
        Assert.Equal(new[] { new Vector2Int(2, 2), new Vector2Int(3, 2) }, scenes.spikes.positions);

        // aimed one further: its first target holds a spike, its second is free
        Program.Aim(scenes, new Vector2Int(3, 2));
        Host.Frame();
        Host.Press("<Mouse>/leftButton");
        Host.Frame();
        // Aimed at (3,2), where a spike already stands, only the free second target (4,2) gets a
        // new one.
        Assert.Equal(new[] { new Vector2Int(2, 2), new Vector2Int(3, 2), new Vector2Int(4, 2) }, scenes.spikes.positions.OrderBy(v => v.x));

        Object.Destroy(scenes.spikes.Value[new Vector2Int(2, 2)]); // as the mine's reset does
        Host.Frame();
        Assert.Equal(new[] { new Vector2Int(3, 2), new Vector2Int(4, 2) }, scenes.spikes.positions.OrderBy(v => v.x));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AMineWaitsOnItsBlockAndExplodesWhenTheBlockBreaks()
    {
        SpikeData<ClusterData>(("FullDamagePoints", Faces), ("clusterCount", 1), ("clusterDelay", 0.05f));
        Part<ExplosiveMine>(Weapon(true, true), ("doubleCube", A(V(0, 0, 2))));
        Fire();
        Host.RunSeconds(1);
        Assert.Equal("", Lost());

        // Health damage breaks the block outright, which is what the mine waits for.
        cube[Hit].TakeDamage(Health);
        Spent(Pattern((Health, A(O)), (1, Faces), (1, Plus(V(0, 0, 2)))));
    }

    // 9e: lightning
    [Fact]
    public void ALightningBombStartsAChainFromTheBlockItLandsOn()
    {
        // a chain of one link that forks in two along x: the block and both beside it
        Data<LightningData>(("chainLength", 1), ("chainNumber", 2), ("chainSplits", new int[0]), ("lightningDelay", 0.05f));
        GameObject bomb = Weapon(true);
        Part<LightningBomb>(bomb, ("lightningScript", Part<LightningScript>(bomb, ("squarePos", A(X, W)))));
        Fire(Pattern((1, A(W, O, X))));
    }

    [Theory]
    [InlineData("Gun"), InlineData("Laser"), InlineData("LightningSpike")]
    public void EachLightningWeaponChainsAsLongAsItsChainLength(string kind) => Fire(Build(kind));

    // Builds the weapon; gives its pattern.
    string Build(string kind)
    {
        GameObject p;
        switch (kind)
        {
            case "Flat": // ring by ring: start points, then explode-radius more
                Data(("StartDamagePoints", Ring(1)), ("FullDamagePoints", Ring(2)), ("explodeRadius", 12));
                Part<FlatBombScript>(Weapon(true));
                // Square(1) includes the hit block, and Take(12) keeps the first 12 of the 16
                // points of Ring(2).
                return Pattern((1, Square(1)), (1, Ring(2).Take(12).ToArray()));
            case "Cube": // its start points made by the generator: the cube of its start layer (1) of the two
                Data(("FullDamagePoints", Two), ("explodeRadius", 1));
                // The generator fills the start points before the weapon is built from the data.
                Inspector.Set(new GameObject("Generator").AddComponent<SetWeaponTargets>(), ("weaponPrefData", data), ("number", 2), ("startLayer", 1),
                    ("setter", SetWeaponTargets.Set.StartBomb)).Run();
                Part<CubeBombScript>(Weapon(true));
                return Pattern((1, And(Box, Far)));
            case "Sphere": // chunk by chunk
                Data(("StartDamagePoints", Faces), ("FullDamagePoints", Two), ("explodeRadius", 1));
                Part<SphereBombScript>(Weapon(true), ("explodeChunk", 2));
                return Pattern((1, And(Faces, O, Far)));
            case "Spiral": // point by point, sinkDepth deep
                Data(("StartDamagePoints", A(O, X)), ("FullDamagePoints", Two), ("explodeRadius", 1), ("sinkDepth", 2));
                Part<SpiralBombScript>(Weapon(true));
                return Pattern((1, Down(2, O, X, Far)));
            case "Circle": // the block, and all nearer than explodeRadius, less the further
                Data(("explodeRadius", 2), ("damage", 10f));
                Part<CircleBombScript>(Weapon(true));
                // The loss is 10·(1 − d²/4): 7.5 beside, 5 on an edge and 2.5 on a corner such as
                // (1,-1,1). The hit block is counted twice, 20 in all.
                return Pattern(Box.Select(v => (10 * (1 - (v.x * v.x + v.y * v.y + v.z * v.z) / 4f), A(v))).Append((10, A(O))).ToArray());
            case "Cylinder": // the block, and the columns around it as deep as the cube (those past its sides too), less the further
                Data(("explodeRadius", 3), ("explosionRadius", 3.5f));
                Part<CylinderBombScript>(Weapon(true));
                // The loss is 1 − r²/10.5 over five layers, e.g. (2,2) gives 1 − 8/10.5 ≈ 0.2. The
                // hit block gets one more, 2 in all.
                return Pattern(Square(2).Select(v => (1 - (v.x * v.x + v.z * v.z) / 10.5f, Down(5, v))).Append((1, A(O))).ToArray());
            case "Cluster": // then at random double-cube points
                Data<ClusterData>(("FullDamagePoints", Faces), ("clusterCount", 1), ("clusterDelay", 0.05f));
                Part<ClusterBomb>(Weapon(true), ("doubleCube", A(V(0, 0, 2))));
                return Pattern((1, Plus(O)), (1, Plus(V(0, 0, 2))));
            case "Inferno": // its points burn where nothing is above them
                Data(("damagePoints", new HashSet<Vector3Int>(Faces)), ("fireChance", 1f));
                Part<InfernoBomb>(Weapon(true), ("fireData", Burn()));
                // The sides burn for one more, but the face below does not, having a block above
                // it.
                return Pattern((1, Plus(O)), (1, Sides));
            case "FireBomb": // further points burn if shown
                Data(("StartDamagePoints", Faces), ("FullDamagePoints", Two), ("explodeRadius", 2), ("fireChance", 1f));
                Part<FireBombScript>(Weapon(true), ("fireType", Burn()));
                // Far is in Two and is given again, so it loses 2.
                return Pattern((1, Plus(O)), (1, Two), (1, A(Far)));
            case "Gamble": // a random number (< explode radius) of further points
                Data(("StartDamagePoints", Faces), ("FullDamagePoints", Two), ("explodeRadius", 1));
                Part<GambleBomb>(Weapon(true), ("explodeChunk", 3));
                return Pattern((1, And(Faces, O, Far)));
            case "Drill": // block by block down, sinkDepth deep
                Data(("StartDamagePoints", A(X)), ("FullDamagePoints", A(W)), ("explodeRadius", 1), ("sinkDepth", 2));
                Part<DrillBombScript>(Weapon(true), ("isDrill", true), ("distanceToHit", 1f), ("hitTimePerBlock", 0.05f));
                return Pattern((1, Down(2, O, X, W)));
            case "Spikeball": // each tick the block, its start points and explode-radius more; the last sets off the gamble bomb
                SpikeData(("StartDamagePoints", Ring(1)), ("FullDamagePoints", A(Far)), ("explodeRadius", 1), ("tickNumber", 3f));
                p = Weapon(true, true);
                Spike(p, () => Part<BombSpikeball>(p));
                // Three ticks, each hitting the 3×3 square and Far.
                return Pattern((3, And(Square(1), Far)));
            case "Spike": // the block and its damage points each tick
                SpikeData(("damagePoints", new HashSet<Vector3Int>(Faces)), ("StartDamagePoints", Faces), ("FullDamagePoints", A(Far)));
                p = Weapon(true, true);
                Spike(p, () => Part<SpikeScript>(p, ("isBomb", true)));
                return Pattern((3, Plus(O)), (1, A(Far)));
            case "GambleScript": // the block and a random one of its damage points (here one) each tick; when its block breaks it sinks to the next
                SpikeData(("damage", 5f), ("damagePoints", new HashSet<Vector3Int> { X }));
                Part<GambleScript>(Weapon(true, true), ("isBomb", true));
                // Damage 5 against health 10 breaks a block every two ticks. The spike then sinks,
                // so the whole column under O and X is lost.
                return Pattern((10, Down(5, O, X)));
        }
        // Lightning: a chain of one link along -x, the block and the one beside it, not the next
        var links = new (string, object)[] { ("chainLength", 1), ("chainNumber", 1), ("chainSplits", new int[0]), ("lightningDelay", 0.05f),
            ("lightningAnim", assets.blankAnimation), ("FullDamagePoints", A(Far)) };
        if (kind == "LightningSpike")
        {   // a chain on each of its two ticks, then the gamble bomb: the block and one further point
            SpikeData<LightningData>(links);
            p = Weapon(true, true);
            LightningScript chain = Part<LightningScript>(p, ("squarePos", A(W)), ("isSpike", true));
            // The chain is pointed back at the spike script that drives it.
            LightningSpike Armed() { LightningSpike s = Part<LightningSpike>(p, ("lightningScript", chain)); Inspector.Set(chain, ("spikeScript", s)); return s; }
            Spike(p, Armed);
            // O and W are hit on each of the two ticks, and the bomb adds O and Far, so O loses 3.
            return Pattern((2, A(O, W)), (1, A(O, Far)));
        }
        Data<LightningData>(links);
        p = Weapon(false);
        LightningScript script = Part<LightningScript>(p, ("squarePos", A(W)));
        if (kind == "Gun")
            Part<LightningGun>(p, ("lightningScript", script));
        else
        {   // the laser strikes from above, drawn by effects from a pool
            GameObject effect = new GameObject("LightningEffect");
            effect.transform.SetParent(prefabs.transform);
            GameObjectPool pool = Inspector.Set(GameAssets.Asset<GameObjectPool>("LightningPool"), ("obj", effect), ("number", 20));
            Part<LightningEffectScript>(effect, ("lightningPool", pool), ("animator", effect.AddComponent<Animator>()), ("meshRenderer", effect.AddComponent<MeshRenderer>()));
            // The pool is built under the boot object.
            pool.CreatePool(scenes.BootObject<ObjectPoolsLoad>().transform);
            Part<LightningLaser>(p, ("lightningPool", pool), ("lightningScript", script));
        }
        return Pattern((1, A(O, W)));
    }

    FireData Burn() => Inspector.Set(GameAssets.Asset<FireData>("Fire"), ("fireDuration", 1f), ("fireDamage", 1f));
}
