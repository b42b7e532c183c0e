/*
 * Gives UI events a method that asks SaveManager to reset the save.
 */
using UnityEngine;

public class ResetClicked : MonoBehaviour
{
    public void Resetted()
    {
        SaveManager.instance.ResetSave();
    }
}
