/*
 * Plays startSound through the SoundManager instance each time the object is enabled.
 */
using UnityEngine;

namespace TowerModuleGame
{
    public class WeaponAudio : MonoBehaviour
    {
        [SerializeField] private AudioClip startSound;

        void OnEnable()
        {
            SoundManager.instance.PlaySound(startSound);
        }
    }
}
