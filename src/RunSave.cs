/*
 * Gives UI events a method that asks SaveManager to create a new save.
 */
using UnityEngine;

public class RunSave : MonoBehaviour
{
    public void SaveClicked()
    {
        SaveManager.instance.CreateNewSave();
    }
   
}
