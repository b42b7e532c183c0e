/*
 * Weapon data asset extending WeaponPrefData with drone settings: a prefab, speeds, ammo, fire
 * rate, shot count, hover height and an inactive sprite.
 */
using TowerModuleGame;
using UnityEngine;

[CreateAssetMenu(fileName = "DroneData", menuName = "Scriptable Objects/DroneData")]
public class DroneData : WeaponPrefData
{
    public GameObject prefab;
    public float descentSpeed;
    public float droneSpeed;
    public float startDroneSpeed;
    public int maxAmmo;
    public int startMaxAmmo;
    public float fireRate;
    public float startFireRate;
    public float numberShotBeforeMove;
    public float floatingHeight;
    public Sprite deActiveSprite;
}
