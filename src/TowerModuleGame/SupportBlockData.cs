/*
 * Settings for a support block effect: tick counts, a long effect multiplier with start values, an
 * animation clip, a texture and one of four effect types.
 */
using UnityEngine;
namespace TowerModuleGame
{
    [CreateAssetMenu(fileName = "SupportBlockData", menuName = "Scriptable Objects/SupportBlockData")]
    public class SupportBlockData : ScriptableObject
    {
        public int ticks;
        public int startTicks;
        public long effectMultiplier;
        public long startEffectMultiplier;
        public AnimationClip effectAnim;
        public Texture supportBlockTex;
        public SupportBlockType supportBlockType;

        public enum SupportBlockType
        {
            Gamble,
            Gold,
            Radiation,
            Booster,
        }

    }
}
