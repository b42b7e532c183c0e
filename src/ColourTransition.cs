/*
 * Sets the image to the transitionColor of the NewWorld whose World equals
 * currentWorld.worldSelected; GetWorld searches linearly and returns null when none matches.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColourTransition : MonoBehaviour
{
    [SerializeField] CurrentWorld currentWorld;
    [SerializeField] NewWorld[] worlds;
    [SerializeField] Image image;
    public void ChangeColor()
    {
        image.color = GetWorld().transitionColor;
    }
    NewWorld GetWorld()
    {
        foreach (NewWorld world in worlds)
        {
            if (world.World == currentWorld.worldSelected)
            {
                return world;

            }
        }
        return null;
    }
}
