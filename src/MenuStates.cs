/*
 * Defines an empty ScriptableObject asset type with a create-menu entry; it is separate from the
 * MenuManager.MenuStates enum.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MenuStates", menuName = "Scriptable Objects/MenuStates")]
public class MenuStates : ScriptableObject
{
    
}
