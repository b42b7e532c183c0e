/*
 * Switches the game's menu panels. ChangeState turns on the panel for the requested state, turns
 * off the others and records the state in currentState. The ore values panel stays visible in
 * every state except Maps. Every state other than Artillery also calls ExitArtillery on the
 * artillery display.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    [SerializeField] private GameObject upgrades;
    [SerializeField] private GameObject shop;
    [SerializeField] private GameObject maps;
    [SerializeField] private GameObject oreValues;
    [SerializeField] private GameObject artillery;
    [SerializeField] private ArtilleryDisplay display;
    public enum MenuStates
    {
        Upgrades,
        Shop,
        Maps,
        Artillery
    }

    /// <summary>
    /// Written after the switch, so it holds the last requested state even when no case matched.
    /// </summary>
    public MenuStates currentState;

    public void ChangeState(MenuStates state)
    {
        switch (state)
        {
            case MenuStates.Upgrades:
                upgrades.SetActive(true);
                shop.SetActive(false);
                maps.SetActive(false);
                oreValues.SetActive(true);
                artillery.SetActive(false);
                display.ExitArtillery();
                break;

            case MenuStates.Shop:
                shop.SetActive(true);
                maps.SetActive(false);
                upgrades.SetActive(false);
                oreValues.SetActive(true);
                artillery.SetActive(false);
                display.ExitArtillery();
                break;

            case MenuStates.Maps:
                maps.SetActive(true);
                shop.SetActive(false);
                upgrades.SetActive(false);
                oreValues.SetActive(false);
                artillery.SetActive(false);
                display.ExitArtillery();
                break;

            // The only branch that skips ExitArtillery, so the display is left as it was.
            case MenuStates.Artillery:
                maps.SetActive(false);
                shop.SetActive(false);
                upgrades.SetActive(false);
                artillery.SetActive(true);
                oreValues.SetActive(true);
                break;
        }

        currentState = state;
    }
}
