/*
 * Keeps a CurrentWeapon reference and a clicking flag; its click handlers and Unity callbacks take
 * no action.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;

public class DealDamage : MonoBehaviour
{
    [SerializeField]
    private CurrentWeapon weapon;

    bool clicking;
    public void OnClick()
    {
       
    }

    public void UnClick()
    {

    }

    void Start()
    {
        
    }

    void Update()
    {

    }

    
}
