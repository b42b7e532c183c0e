/*
 * A shared asset holding one PlayerControls set. NewPlayerControls must run before Value is used,
 * and DisableControls disposes that set.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PlayerInput", menuName = "Scriptable Objects/PlayerInput")]
public class PlayerInput : ScriptableObject
{
    public PlayerControls Value;

    public void NewPlayerControls()
    {
        Value = new PlayerControls();
    }

    public void DisableControls()
    {
        Value.Dispose();
    }
}
