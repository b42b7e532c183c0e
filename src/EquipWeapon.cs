/*
 * Button for one weapon: each frame it tints the image by equipped state and shows the owned
 * count. A click toggles equipping, and Amount buys another.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EquipWeapon : MonoBehaviour
{
    [SerializeField] NewWeapon weapon;

    [SerializeField] Image image;

    [SerializeField] Color equipColor;
    [SerializeField] Color unequipedColor;

    [SerializeField] TextMeshProUGUI amount;

    private void Update()
    {
        if (weapon.equipped == true)
        {
            image.color = equipColor;
        }

        if (weapon.equipped == false)
        {
            image.color = unequipedColor;
        }

        // Refreshed every frame, so the count follows purchases made anywhere.
        amount.text = NumberLetterConverter.ConvertNumber(weapon.number);
    }

    public void ButtonClick()
    {
        if (weapon.equipped == true)
        {
            weapon.UnEquipWeapon();
        }
        else if (weapon.equipped == false)
        {
            weapon.EquipWeapon();
        }
    }

    public void Amount()
    {
        weapon.BuyWeapon();
    }
}
