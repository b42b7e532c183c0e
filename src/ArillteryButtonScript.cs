/*
 * A UI button that mirrors one attached NewWeapon. Each frame it picks the equip sprite from
 * weapon.equipped and shows weapon.number through NumberLetterConverter. AttachWeapon must run
 * first; until then Update and every click handler return without doing anything. The click
 * handlers toggle equipping, buy one more unit, or send the weapon and its price out through the
 * two event assets.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ArillteryButtonScript : MonoBehaviour
{
    [SerializeField]
    private Image equipImage;

    [SerializeField]
    private Image weaponIcon;

    [SerializeField]
    private Sprite imageEquipped;

    [SerializeField]
    private Sprite unequipImage;

    [SerializeField]
    private TextMeshProUGUI amount;

    [SerializeField]
    private ButtonPrice buttonPrice;

    [SerializeField]
    private PriceEvent weaponPrice;

    [SerializeField]
    private WeaponEvent weaponEvent;

    private NewWeapon weapon;

    private void Update()
    {
        if(weapon == null)
        {
            return;
        }

        if(weapon.equipped)
        {
            equipImage.sprite = imageEquipped;
        }

        if (!weapon.equipped)
        {
            equipImage.sprite = unequipImage;
        }

        amount.text = NumberLetterConverter.ConvertNumber(weapon.number);
    }

    /// <summary>
    /// ArtilleryManager calls this once per button. It sets the icon and the price display from the
    /// weapon's own data.
    /// </summary>
    public void AttachWeapon(NewWeapon weapon)
    {
        this.weapon = weapon;
        weaponIcon.sprite = weapon.icon;
        buttonPrice.price = weapon.price;
    }

    public bool isWeaponAttached()
    {
        if(weapon != null)
        {
            return true;
        }

        return false;
    }

    public void EquipClicked()
    {
        if(weapon == null)
        {
            return;
        }
        if (weapon.equipped)
        {
            weapon.UnEquipWeapon();
            return;
        }

        if (!weapon.equipped)
        {
            weapon.EquipWeapon();
            return;
        }
    }

    public void AmountIncrease()
    {
        if (weapon == null)
        {
            return;
        }
        weapon.BuyWeapon();
    }

    public void DisplayWeapon()
    {
        if (weapon == null)
        {
            return;
        }
        // When weaponEvent has no listener, this returns before either event fires, so weaponPrice
        // is skipped as well.
        if(weaponEvent.Value == null)
        {
            return;
        }
        weaponEvent.Value?.Invoke(weapon);
        weaponPrice.Value?.Invoke(weapon.price);
    }

}
