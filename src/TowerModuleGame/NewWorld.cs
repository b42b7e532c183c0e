/*
 * World definition asset holding a terrain block, spawn zones, visuals, audio, size, prestige,
 * price and per-ore multipliers. FloatHolder reads oreMultiplier, currentPrestige and oreMultiples
 * from the selected world when it scales ore gains.
 */
using UnityEngine.Rendering;
using UnityEngine;

namespace TowerModuleGame
{
    [System.Serializable]
    public class SingleOreMultiple
    {
        public FloatHolder ore;
        public int multiplier;
    }
    [CreateAssetMenu(fileName = "NewWorld", menuName = "Scriptable Objects/NewWorld")]
    public class NewWorld : UnlockedClass
    {
        public CurrentWorld.Worlds World;
        public GameObject worldBlock;
        public SpawnZone[] startSpawnZone;
        public SpawnZone[] spawnZones;
        public Color color;
        public Color particleColor;
        public VolumeProfile volume;
        public Texture[] breakSprites;
        public AudioClip hit;
        public AudioClip explode;
        public float startHealth;
        /// <summary>
        /// Range limits the inspector slider to 4 to 20, while size allows up to 30.
        /// </summary>
        [Range(4, 20)] public int startSize;
        [Range(4, 30)] public int size;
        public Color transitionColor;
        public Texture particles;
        public int oreMultiplier;
        public SingleOreMultiple[] oreMultiples;
        public int currentPrestige;
        public int maxPrestige;
        public bool prestigeUnlocked;
        public int maxSize;
        public Price price;
        public LocalString localName;
        public Sprite worldSprite;
        public Color transColor;
        public AudioClip mineMusic;
        public float musicTime;
        [Range(0, 1)] public float worldVol;

    }

}
