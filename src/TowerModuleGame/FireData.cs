/*
 * Fire effect settings: duration, damage, tick interval, color, textures and animation names for
 * the start, loop and end stages, and chances to chain downwards or sideways, most with a start
 * value alongside.
 */
using UnityEngine;
namespace TowerModuleGame
{
    [CreateAssetMenu(fileName = "FireData", menuName = "Scriptable Objects/FireData")]
    public class FireData : ScriptableObject
    {
        public float fireDuration;
        public float startDuration;
        public float fireDamage;
        public float startDamage;
        public float startFireDamageInterval;
        public float fireDamageInterval;
        public Color fireColor;
        public Texture fireStart;
        public Texture fireLoop;
        public Texture fireEnd;
        public string startAnim;
        public string midAnim;
        public string endAnim;
        public float downChainChance;
        public float sideChainChance;
        public float startDownChainChance;
        public float startSideChainChance;
    }
}
