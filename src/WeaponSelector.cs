/*
 * Toggles the hovered weapon. An equipped weapon is unequipped; otherwise the hovered one is
 * equipped, first unequipping the entry at index 0 when the list is exactly at maxEquipped.
 */
using UnityEngine;

public class WeaponSelector : MonoBehaviour
{
    [Tooltip("The artillery hover which contains the weapon the player is hovering over")]
    [SerializeField] private ArtilleryHover hover;
    [Tooltip("SO which contains the weapons the player is currently going to/has equipped")]
    [SerializeField] private WeaponsEquipped currentWeapons;
    [SerializeField] private AudioClip click;

    /// <summary>Equips the weapon the player is hovering over</summary>
    public void Equip()
    {
        if (currentWeapons.weaponsEquipped.Contains(hover.weapon))
        {
            hover.weapon.UnEquipWeapon();
            SoundManager.instance.PlaySound(click);
            return;
        }

        if (!currentWeapons.weaponsEquipped.Contains(hover.weapon))
        {
            // Only exact equality triggers the eviction, so a list already over maxEquipped has no
            // entry removed.
            if(currentWeapons.weaponsEquipped.Count == currentWeapons.maxEquipped)
            {
                currentWeapons.weaponsEquipped[0].UnEquipWeapon();
            }
            SoundManager.instance.PlaySound(click);
            hover.weapon.EquipWeapon();
            return;
        } 
    }
}
