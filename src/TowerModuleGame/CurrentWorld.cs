/*
 * Holds the world assets and the selected world, and raises onSelect whenever a world is selected
 * or the selection is reset.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace TowerModuleGame
{
    [CreateAssetMenu(fileName = "CurrentWorld", menuName = "Scriptable Objects/CurrentWorld")]
    public class CurrentWorld : ScriptableObject
    {
        public NewWorld[] array;
        public Worlds worldSelected;

        public enum Worlds
        {
            Dirt,
            Stone,
            Sand,
            Snow,
            Lava,
            Ice,
            Underground,
            WasteLand,
            Asteroid,
            Moon
        }

        public System.Action onSelect;

        public NewWorld ReturnWorld()
        {
            // The enum value is used as an index, so array must list worlds in Worlds order, Dirt
            // at 0 through Moon at 9.
            return array[(int)worldSelected];
        }

        public void SelectWorld(Worlds world)
        {
            worldSelected = world;
            onSelect?.Invoke();
        }

        public void ResetWorld()
        {
            onSelect?.Invoke();
        }
    }
}
