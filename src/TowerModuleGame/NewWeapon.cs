/*
 * Unlockable weapon definition holding shop, display and behaviour settings plus equip state.
 * BuyWeapon only increments number. EquipWeapon and UnEquipWeapon go through the shared
 * WeaponsEquipped asset and store the outcome in equipped.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TowerModuleGame
{
    [CreateAssetMenu(fileName = "NewWeapon", menuName = "Scriptable Objects/NewWeapon")]
    public class NewWeapon : UnlockedClass
    {
        public LocalString weaponName;
        public WeaponsEquipped weaponManager;
        public Sprite icon;
        public bool equipped;
        public int number;
        public int startNumber;
        public int currentNumber;
        public int actualNumber;
        public GameObject prefab;
        public WeaponPrefData weaponPrefData;
        [SerializeField] public Vector2Int[] startTargets;
        [SerializeField] public Vector2Int[] fullTargets;
        public float fireRate;
        public Price price;
        /// <summary>
        /// Runtime set that Unity does not serialize, unlike the two target arrays above.
        /// </summary>
        public HashSet<Vector2Int> targets = new HashSet<Vector2Int>();
        public bool isLazer;
        public LazerType lazerType;
        public bool isSpike;
        public bool isBomb;
        public bool isDrone;
        public bool isBullet;
        public bool canRefund;
        public bool isGreySpike;
        public StatisticData[] statDatas;

        public enum LazerType
        {
            None,
            Red,
            Yellow,
            Blue,
        }

        public void BuyWeapon()
        {
            number++;
        }

        public void EquipWeapon()
        {
            // equipped becomes false when the manager has no free slot.
            equipped = weaponManager.EquipWeapon(this);
        }

        public void UnEquipWeapon()
        {
            weaponManager.UnEquipWeapon(this);
            // Always cleared, even if the weapon was not in the manager's list.
            equipped = false;
        }
    }
}
