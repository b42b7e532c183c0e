/*
 * Each frame shows endButton's sprite while the menu manager's current state equals this button's
 * configured state, and startButton's sprite otherwise, so the image tracks the menu state.
 */
using UnityEngine;

public class BigButtonColor : MonoBehaviour
{
    [SerializeField] private Sprite startButton;

    [SerializeField] private UnityEngine.UI.Image image;
    [SerializeField] private Sprite endButton;
    [SerializeField] private MenuManager menuManager;
    [SerializeField] private MenuManager.MenuStates menuStates;

    private void Update()
    {
        if (menuStates == menuManager.currentState) 
        {
            image.sprite = endButton;
        }   
        else
        {
            image.sprite = startButton;
        }
    }
}
