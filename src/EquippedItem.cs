/*
 * A hotbar slot for one equipped weapon. It stays hidden until SetEquippedItem gives it a weapon.
 * After that, each frame it shows the weapon's count as text, eases its scale toward an enlarged
 * size while it is the selected weapon, and swaps background sprites for the empty, selected and
 * unselected states. Clicking it forwards its fixed id to CurrentWeapon as a 1-based slot.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class EquippedItem : MonoBehaviour
{
        private NewWeapon thisWeapon;
        [SerializeField] private WeaponsEquipped weaponsEquipped;
        [SerializeField] private Image image,backImage,amountImage;
        [SerializeField] private Sprite equipColor,unequipColor,redColor;
        [SerializeField] private TextMeshProUGUI weaponNumber;
        [SerializeField] private float endScale;
        [SerializeField] private RectTransform rectTransform;
        [SerializeField] private float transitionRate;
        [SerializeField] private int id;
        [SerializeField] private CurrentWeapon currentWeapon;
        private Vector3 normalScale,targetScale;
        private void Awake() {
                gameObject.SetActive(false);
                normalScale = rectTransform.localScale;
                targetScale = normalScale;
        }
        private void Update() {
                // Moves a fixed fraction of the remaining distance each frame, so the scale eases
                // toward its target instead of snapping.
                rectTransform.localScale = Vector3.Lerp(rectTransform.localScale,targetScale,transitionRate);
                if(thisWeapon != null)
                        weaponNumber.text = NumberLetterConverter.ConvertNumber(thisWeapon.currentNumber);
                ChangeWeaponSize();
                ChangeWeaponColor();
        }
        public void ChangeWeaponSize() {
                if(weaponsEquipped.weaponEquipped == thisWeapon) {
                        targetScale = normalScale * endScale;
                }
                else
                        targetScale = normalScale;
        }
        private void ChangeWeaponColor() {
                // The empty state takes priority over selection, so a selected weapon with no ammo
                // still shows red.
                if(thisWeapon.actualNumber <= 0) {
                        backImage.sprite = redColor;
                        amountImage.sprite = redColor;
                        return;
                }
                if(weaponsEquipped.weaponEquipped == thisWeapon) {
                        backImage.sprite = equipColor;
                        amountImage.sprite = equipColor;
                }
                else {
                        backImage.sprite = unequipColor;
                        amountImage.sprite = unequipColor;
                }
        }
        public void SetEquippedItem(NewWeapon weapon){
                image.sprite = weapon.icon;
                thisWeapon = weapon;
                gameObject.SetActive(true);
        }
        /// <summary>
        /// True once any weapon has been assigned; nothing in this class clears it.
        /// </summary>
        public bool Equipped() {
                if(thisWeapon != null)
                        return true;
                return false;
        }
        public void Clicked(){
                currentWeapon.WeaponClicked(id);
        }
}
