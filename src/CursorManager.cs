/*
 * Replaces the system cursor with a software-rendered texture at Awake, using hotSpot as the click
 * point within the image.
 */
using UnityEngine;

public class CursorManager : MonoBehaviour
{
        
        [SerializeField] private Texture2D texture;
        [SerializeField] private WeaponPrefData weaponPrefData;
        [SerializeField] private Vector2 hotSpot;
        [SerializeField] private bool calc;
        private void Awake() {
                Cursor.SetCursor(texture, hotSpot, CursorMode.ForceSoftware);
        }
}
