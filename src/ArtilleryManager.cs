/*
 * On Awake, fills the artillery buttons with the weapons flagged active. Each active entry, taken
 * in array order, goes to the first button that has no weapon yet; that button is switched on and
 * attached. Active weapons left over once every button is taken are not shown.
 */
using UnityEngine;

[System.Serializable]
public class WeaponArtillery
{
    public NewWeapon weapon;

    public bool active;
}

public class ArtilleryManager : MonoBehaviour
{
    [SerializeField]
    private ArillteryButtonScript[] artilleryButtons;

    [SerializeField]
    private WeaponArtillery[] artilleryWeapons;

    private void Awake()
    {
        EnableButton();
    }

    private void EnableButton()
    {
        foreach(WeaponArtillery artilleryWeapon in artilleryWeapons)
        {
            if(artilleryWeapon.active)
            {
                foreach(ArillteryButtonScript button in artilleryButtons)
                {
                    if(!button.isWeaponAttached())
                    {
                        button.gameObject.SetActive(true);
                        button.AttachWeapon(artilleryWeapon.weapon);
                        break;
                    }
                }
            }
        }
    }
}
