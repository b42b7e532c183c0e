/*
 * Button handler that switches the referenced MenuManager to the menu state set in the inspector
 * for this button.
 */
using UnityEngine;

public class MenuChange : MonoBehaviour
{

    [SerializeField] private MenuManager.MenuStates stateChange;
    [SerializeField] private MenuManager menuManager;

    public void ButtonClicked()
    {
        menuManager.ChangeState(stateChange);
    }
}
