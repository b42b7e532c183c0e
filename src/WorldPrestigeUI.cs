/*
 * Shows a world's prestige level with buttons to change it. OnEnable takes the current world when
 * isCurrent is set and hides the buttons if prestige is locked. Each change stays within 0 and
 * maxPrestige, updates the label and calls ResetWorld on the current world, even when the shown
 * world is another one.
 */
using TMPro;
using UnityEngine;

public class WorldPrestigeUI : MonoBehaviour
{
    [SerializeField] private GameObject prestigeButtons;
    [SerializeField] private TextMeshProUGUI displayPrestige;
    [SerializeField] public NewWorld world;
    [SerializeField] private CurrentWorld currentWorld;
    [SerializeField] private bool isCurrent;

    private void OnEnable()
    {
        if (isCurrent)
        {
            world = currentWorld.ReturnWorld();
        }
        if (!world.prestigeUnlocked)
        {
            prestigeButtons.SetActive(false);
            return;
        }
        prestigeButtons.SetActive(true);
        displayPrestige.text = world.currentPrestige.ToString();
    }

    public void IncreasePrestige()
    {
        // At the cap nothing changes and the world is not reset.
        if (world.currentPrestige >= world.maxPrestige)
        {
            return;
        }
        world.currentPrestige++; 
        displayPrestige.text = world.currentPrestige.ToString();
        currentWorld.ResetWorld();
    }

    public void DecreasePrestige()
    {
        if (world.currentPrestige <= 0)
        {
            return;
        }
        world.currentPrestige--;
        displayPrestige.text = world.currentPrestige.ToString();
        currentWorld.ResetWorld();
    }
}
