/*
 * Rotates a cog by a progress value and picks a level sprite from the same value.
 */
using UnityEngine;
using UnityEngine.UI;

public class CogScript : MonoBehaviour
{
    [SerializeField] RectTransform cog;

    [SerializeField] Image cogLevel;

    [SerializeField] Sprite[] cogLevels;

    public void SetCogProgress(float value)
    {
        if (float.IsNaN(value))
        {
            return;
        }

        // Progress maps to clockwise degrees: 0.25 gives -90 around z.
        cog.rotation = Quaternion.Euler(0, 0, -value * 360);

        CogLevels(value);
    }

    void CogLevels(float value)
    {
        for (int i = 0; i < cogLevels.Length; i++)
        {
            // Picks the first band the value fits in: with four sprites, 0.3 passes at i = 1 (0.3
            // <= 0.5). Values above 1 match no band and leave the sprite unchanged.
            if (value <= (float)(i + 1) / cogLevels.Length)
            {
                cogLevel.sprite = cogLevels[i];
                return;
            }
        }
    }
}
