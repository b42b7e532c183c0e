/*
 * Sets up a pooled bullet to match the currently equipped weapon. Switch looks for the entry in
 * bullets whose bulletType matches the equipped weapon. For a non-sniper type it enables
 * BulletMove with that data and with the weapon at the same index in weapons. For the sniper type
 * it enables SniperScript instead and initiates it. If no type matches, nothing changes.
 */
using UnityEngine;
public class BulletSwitcher : MonoBehaviour
{
    [SerializeField]
    private WeaponPrefData[] bullets;

    [SerializeField]
    private NewWeapon[] weapons;

    [SerializeField]
    private WeaponPrefData sniperData;

    [SerializeField]
    private WeaponsEquipped weaponsEquipped;

    [SerializeField]
    BulletMove bulletMove;

    [SerializeField]
    SniperScript sniperScript;

    [SerializeField]
    GameObject spr;


    public void Switch()
    {
        foreach (WeaponPrefData bullet in bullets)
        {
            if (weaponsEquipped.weaponEquipped.weaponPrefData.bulletType == bullet.bulletType)
            {

                if (bullet.bulletType != WeaponPrefData.BulletType.sniper)
                {
                    // IndexOf pairs entry i of bullets with entry i of weapons, so the two arrays
                    // must stay in the same order.
                    bulletMove.weaponRefunded = weapons[System.Array.IndexOf(bullets, bullet)];
                    bulletMove.enabled = true;
                    sniperScript.enabled = false;

                    bulletMove.weaponPrefData = bullet;
                    spr.SetActive(true);
                    return;
                }

                if (bullet.bulletType == WeaponPrefData.BulletType.sniper)
                {
                    bulletMove.enabled = false;
                    sniperScript.enabled = true;
                    sniperScript.Initiate();
                    spr.SetActive(true);
                    return;
                }
            }
        }
        return;
    }
}
