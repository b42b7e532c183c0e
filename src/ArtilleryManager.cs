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
        foreach(WeaponArtillery n in artilleryWeapons)
        {
            if(n.active)
            {
                foreach(ArillteryButtonScript a in artilleryButtons)
                {
                    if(!a.isWeaponAttached())
                    {
                        a.gameObject.SetActive(true);
                        a.AttachWeapon(n.weapon);
                        break;
                    }
                }
            }
        }
    }
}
