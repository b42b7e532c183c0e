using UnityEngine;

/// <summary>
/// Script which sets up the initial weapons you have equipped
/// </summary>
public class WeaponManager : MonoBehaviour
{
    [Tooltip("The slots for the items")]
    [SerializeField] private EquippedItem[] itemSlots;
    [Tooltip("script which manages the items which are equipped")]
    [SerializeField] private WeaponsEquipped weaponsEquipped;
    private void Start()
    {
        // Weapon i goes into slot i. itemSlots needs at least as many entries as there are
        // equipped weapons.
        for(int i = 0; i < weaponsEquipped.weaponsEquipped.Count; i++)
        {
            itemSlots[i].SetEquippedItem(weaponsEquipped.weaponsEquipped[i]);
        }
    }
}
