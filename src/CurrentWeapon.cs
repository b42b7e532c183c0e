/*
 * Switches the equipped weapon from number keys 1 to 5, from the mouse wheel, and automatically
 * when the current weapon runs dry. Every path ends in WeaponClicked, which takes a 1-based slot.
 * It refuses slots past the end of the list and slots without ammo, then sets the weapon in
 * WeaponsEquipped and tells Bullets to change. All switching is ignored until KeepChangingWeapons
 * sets canChange, and StopChangingWeapons turns it off again.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using TMPro;

public class CurrentWeapon : MonoBehaviour
{
        [SerializeField] private PlayerInput playerControls;
        [SerializeField] private WeaponsEquipped weaponsEquipped;
        [SerializeField] private Bullets shootScript;
        [SerializeField] private EmptyEvent onReset; 
        /// <summary>
        /// False by default, so neither input nor the automatic switch acts before
        /// KeepChangingWeapons is called.
        /// </summary>
        private bool canChange;
        // Start is called before the first frame update
        void Start()
        {
                // The same five handlers are removed in OnDestroy, and each one only forwards its
                // fixed slot number.
                playerControls.Value.WeaponController._1.performed += OneClicked;
                playerControls.Value.WeaponController._2.performed += TwoClicked;
                playerControls.Value.WeaponController._3.performed += ThreeClicked;
                playerControls.Value.WeaponController._4.performed += FourClicked;
                playerControls.Value.WeaponController._5.performed += FiveClicked;
        }

        // Update is called once per frame
        void Update()
        {
                if(!canChange)
                        return;
                //Mouse
                SwitchWeaponWhenNoAmmo();
                // The empty-ammo check above runs every frame before scroll input is read, so it
                // acts even when the wheel is still.
                Vector2 mouseWheelInput = Mouse.current.scroll.ReadValue();

                if (mouseWheelInput == Vector2.zero)
                        return;
                if (weaponsEquipped.weaponsEquipped.Count == 1)
                        return;
                // Scrolling up moves toward a higher index and scrolling down toward a lower one;
                // both directions wrap around and skip weapons with no ammo.
                if(mouseWheelInput.y > 0)
                        SwitchScroll(false);
                if(mouseWheelInput.y < 0) 
                        SwitchScroll(true);
        }

        private void OneClicked(InputAction.CallbackContext context) {
                WeaponClicked(1);
        }
        private void TwoClicked(InputAction.CallbackContext context) {
                WeaponClicked(2);
        }
        private void ThreeClicked(InputAction.CallbackContext context) {
                WeaponClicked(3);
        }
        private void FourClicked(InputAction.CallbackContext context) {
                WeaponClicked(4);
        }
        private void FiveClicked(InputAction.CallbackContext context) {
                WeaponClicked(5);
        }
       /// <summary>
       /// value is 1-based, matching the keys and EquippedItem ids. For example, key 3 selects
       /// index 2, and a value of 4 with three weapons is ignored.
       /// </summary>
       public void WeaponClicked(int value){
                if(!canChange)
                        return;
                if(value > weaponsEquipped.weaponsEquipped.Count)
                        return;
                int index = value - 1;

                if(!HaveAmmo(index))
                        return;
                

                weaponsEquipped.SetWeapon(index);
                shootScript.ChangeWeapon();
        }
        private void OnDestroy()
        {
                playerControls.Value.WeaponController._1.performed -= OneClicked;
                playerControls.Value.WeaponController._2.performed -= TwoClicked;
                playerControls.Value.WeaponController._3.performed -= ThreeClicked;
                playerControls.Value.WeaponController._4.performed -= FourClicked;
                playerControls.Value.WeaponController._5.performed -= FiveClicked;
        }
        private bool HaveAmmo(int index){
              // A weapon counts as usable only while its actualNumber is above zero.
              return weaponsEquipped.weaponsEquipped[index].actualNumber > 0;  
        }
        private bool HaveAmmo(NewWeapon weapon){
                int index = WeaponIndex(weapon);
                return HaveAmmo(index);
        }
        private int WeaponIndex(NewWeapon weapon){
                return weaponsEquipped.weaponsEquipped.IndexOf(weapon);
        }
        /// <summary>
        /// With two or more weapons, if the current one has no ammo, this picks the first weapon in
        /// list order that does; if none has ammo, nothing changes.
        /// </summary>
        private void SwitchWeaponWhenNoAmmo() {
                if(weaponsEquipped.weaponsEquipped.Count <= 1)
                        return;
                int cur = WeaponIndex(weaponsEquipped.weaponEquipped);
                if(HaveAmmo(cur))
                        return;
                foreach(var weapon in weaponsEquipped.weaponsEquipped) {
                        if(HaveAmmo(weapon)) {
                                WeaponClicked(WeaponIndex(weapon) + 1);
                                return;
                        }
                }
        }
        /// <summary>
        /// Walks at most Count slots from the current index, wrapping at either end, and takes the
        /// first other slot that has ammo. For example, with three weapons, current index 0 and
        /// left: index 0 is skipped as current, the walk wraps to 2 and selects it if it has ammo,
        /// and otherwise tries 1.
        /// </summary>
        private void SwitchScroll(bool left){
                if(weaponsEquipped.weaponsEquipped.Count <= 1)
                        return;
                int cur = WeaponIndex(weaponsEquipped.weaponEquipped);
                int amount = weaponsEquipped.weaponsEquipped.Count;
                int switchPoint = cur;
                if(left) {
                        for(int i = 0; i < amount;i++) {
                                if(switchPoint < 0)
                                        switchPoint = amount - 1;
                                if(HaveAmmo(switchPoint) && switchPoint != cur) {
                                        WeaponClicked(switchPoint + 1);
                                        return;
                                }
                                switchPoint--;
                        }
                }
                
                if(!left) {
                        for(int i = 0; i < amount;i++) {
                                if(switchPoint >= amount) 
                                        switchPoint = 0;
                                if(HaveAmmo(switchPoint) && switchPoint != cur) {
                                        WeaponClicked(switchPoint + 1);
                                        return;
                                }
                                switchPoint++;
                        }
                }
        }
        /// <summary>
        /// Selects the first weapon in list order, other than the current one, that has ammo.
        /// </summary>
        private void MouseClickSwitch() {
                foreach(var weapon in weaponsEquipped.weaponsEquipped) {
                        if(HaveAmmo(weapon) && weapon != weaponsEquipped.weaponEquipped) {
                                WeaponClicked(WeaponIndex(weapon) + 1);
                                return;
                        }
                }
        }
        public void StopChangingWeapons(){
                canChange = false;
        }
        public void KeepChangingWeapons(){
                canChange = true;
        }
}
