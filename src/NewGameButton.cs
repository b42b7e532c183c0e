using UnityEngine;

public class NewGameButton : MonoBehaviour
{
    // this opens up a new save menu if you have a saved game instead of bying it just resetting the upgrades and everyhing

    [SerializeField] private GameObject explainPanel;
    [SerializeField] private CallReset resetClicked;

    // opens new panel when they want to do a new game
    public void NewGame()
    {// if no save is noted then button will do a reset when clicked
        // With no save there is nothing to lose, so the reset runs at once. Otherwise only the
        // explanation panel opens.
        if(SaveManager.instance.noSave)
        {
            resetClicked.Clicked();
            return;
        }
        //explain panel activated if there has been save save before
        explainPanel.SetActive(true);
    }
}
