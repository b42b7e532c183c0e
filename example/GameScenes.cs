// What the game's scenes would hold, built as Unity would load them: GameObjects, their components and
// inspector fields, registered with the stand-in's scenes. The tests build their worlds with it too.
using UnityEngine;

public class GameScenes
{
    public const string StartScene = "StartScene", UpgradesScene = "UpgradesScene", BlockScene = "BlockScene";
    public readonly GameAssets assets;
    public SaveManager saveManager;

    public GameScenes(GameAssets assets) { this.assets = assets; }

    // The persistent objects that the start scene holds; each keeps itself with DontDestroyOnLoad.
    public void BuildBoot()
    {
        GameAssets a = assets;
        var go = new GameObject("SaveManager");
        saveManager = Inspector.Set(go.AddComponent<SaveManager>(),
            ("saveActive", true), ("upgradesScene", UpgradesScene), ("autoInterval", 30f),
            ("unlockables", new UnlockedClass[] { a.world, a.pistol, a.bomb, a.copper, a.iron }),
            ("weapons", new[] { a.pistol, a.bomb }), ("weaponPrefs", new[] { a.pistolData, a.bombData }),
            ("bombWeapons", new[] { a.bombData }), ("worlds", new[] { a.world }), ("ores", a.ores),
            ("converters", new[] { a.converter }), ("currentLanguage", a.language), ("currentWorld", a.currentWorld),
            ("weaponsEquipped", a.weaponsEquipped), ("pistol", a.pistol), ("multipliers", a.multipliers),
            ("prestige", a.prestige), ("refundChance", a.refundChance), ("cameraStartZoom", 5f),
            ("blocksBroken", a.blocksBroken), ("upgradesUnlocked", a.upgradesUnlocked), ("cubesUnlocked", a.cubesUnlocked),
            ("achievementDebugger", go.AddComponent<AchievementDebugger>()), ("blueLazer", a.blueLazer),
            ("cubeMultiplier", a.cubeMultiplier), ("currentTip", a.currentTip));
        go.AddComponent<RunSave>();
    }
}
