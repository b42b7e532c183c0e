using UnityEngine;
using UnityEngine.UI;

// a class used in editor inspector to allow map to be set
[System.Serializable] public class WorldToImage {
    public CurrentWorld.Worlds world;
    public Sprite icon;
}

public class MapPanel : MonoBehaviour
{
    // allows us to pass each map sprite between menu and moving
    [SerializeField] private Image mapImage;
    [SerializeField] private CurrentWorld world;
    // the worldtoImage thing
    [SerializeField] private WorldToImage[] maps;

    /// <summary>
    /// Polled every frame, so the sprite follows any world change. If several entries match, the
    /// last wins. If none match, the sprite stays as it was.
    /// </summary>
    private void Update()
    {
        // checks which map sprite should be selected based on the world. when we travel / select a new world, it changes it
        foreach(WorldToImage w in maps)
        {
            if(w.world == world.worldSelected)
            {
                mapImage.sprite = w.icon;
            }
        }
    }
}
