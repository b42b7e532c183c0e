/*
 * Button handler that selects this component's world and plays a sound. If that world is already
 * selected, it does nothing.
 */
using UnityEngine;

public class SelectWorld : MonoBehaviour
{
    [SerializeField] CurrentWorld.Worlds world;
    [SerializeField] CurrentWorld currentWorld;
    [SerializeField] AudioClip clip;
   public void ButtonClicked()
   {
        if (world == currentWorld.worldSelected)
            return;
        SoundManager.instance.PlaySound(clip);
        currentWorld.SelectWorld(world);
   }
}
