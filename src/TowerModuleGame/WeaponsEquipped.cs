/*
 * Shared asset tracking equipped weapons, a slot limit and the selected weapon. EquipWeapon adds a
 * weapon only while the list is below maxEquipped. SetWeapon picks the selection by index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TowerModuleGame
{
    [CreateAssetMenu(fileName = "WeaponsEquipped", menuName = "Scriptable Objects/WeaponsEquipped")]
    public class WeaponsEquipped : ScriptableObject
    {
        public NewWeapon weaponEquipped;
        public int maxEquipped;
        public List<NewWeapon> weaponsEquipped = new List<NewWeapon>();
        public EmptyEvent OnEquipped;

        public bool EquipWeapon(NewWeapon weapon)
        {
            // When slots are full the weapon is rejected; duplicates are not checked, so one
            // weapon can fill two slots.
            if (weaponsEquipped.Count >= maxEquipped)
            {
                return false;
            }

            weaponsEquipped.Add(weapon);
            return true;
        }

        public bool UnEquipWeapon(NewWeapon weapon)
        {
            if (!weaponsEquipped.Contains(weapon))
            {
                return false;
            }

            weaponsEquipped.Remove(weapon);
            return true;
        }

        public void SetWeapon(int index)
        {
            // Indexes past the last entry are ignored and leave the selection unchanged.
            if (index > weaponsEquipped.Count - 1)
            {
                return;
            }

            weaponEquipped = weaponsEquipped[index];
        }

        public void DecreaseWeaponsEquipped()
        {
            // Drops the last equipped weapon when there is one, then lowers the limit even if the
            // list is empty.
            if (weaponsEquipped.Count > 0 && weaponsEquipped[weaponsEquipped.Count - 1] != null)
            {
                weaponsEquipped.Remove(weaponsEquipped[weaponsEquipped.Count - 1]);
            }

            maxEquipped--;
        }

        public void IncreaseWeaponsEquipped()
        {
            maxEquipped++;
        }

        /// <summary>
        /// Clears the weapons and the selection but leaves maxEquipped as it is.
        /// </summary>
        public void Reset()
        {
            weaponsEquipped.Clear();
            weaponEquipped = null;
        }
    }
}
