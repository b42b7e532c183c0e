/*
 * Runs a shop entry for either a world or a weapon, chosen by isWorld. While the item is locked,
 * this object shows its price and hides backImage and frontImage; once unlocked, it shows those
 * images and hides itself. A purchase takes the price, plays the bought animation, unlocks the
 * item and reveals the images, then hides this object when the clip ends. The animator is switched
 * off on disable and back on with each animation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
public class UnlockBuy : MonoBehaviour
{
    [SerializeField] bool isWorld;
    [SerializeField] WorldHover worldHover;
    [SerializeField] ArtilleryHover artilleryHover;
    [SerializeField] Animator animator;
    [SerializeField] string boughtAnim;
    [SerializeField] string hoverAnim;
    [SerializeField] string deniedAnim;
    [SerializeField] AnimationClip boughtAnimClip;
    [SerializeField] Image lockImage;
    [SerializeField] AudioClip boughtSound;
    [SerializeField] AudioClip cantBuy;
    [SerializeField] AudioClip hoverClip;
    [SerializeField] PriceDisplayScript priceDisplay;
    
    [SerializeField] GameObject backImage;
    [SerializeField] GameObject frontImage;
    void OnEnable()
    {
        // An already unlocked item hides this object at once; SetActive(false) inside OnEnable
        // also runs OnDisable, turning the animator off.
        if(isWorld && worldHover.world.unlocked)
        {
            gameObject.SetActive(false);
            EnableButton();
            return;
        }
        if(!isWorld && artilleryHover.weapon.unlocked)
        {
            gameObject.SetActive(false);
            EnableButton();
            return;
        }
        if(isWorld && !worldHover.world.unlocked)
        {
            DisableButton();
            // Price index 0 is used throughout, for display, affordability and purchase.
            priceDisplay.DisplayPrice(worldHover.world.price, 0);
            return;
        }
        if(!isWorld && !artilleryHover.weapon.unlocked)
        {
            DisableButton();
            priceDisplay.DisplayPrice(artilleryHover.weapon.price, 0);
            return;
        }
    }

    public void BuyWeapon()
    {
        if(artilleryHover.weapon.unlocked)
        {
            return;
        }
        // When the price can't be paid, a denial sound and animation play and nothing is spent.
        if(!artilleryHover.weapon.price.CanAfford(0))
        {
            SoundManager.instance.PlaySound(cantBuy);
            animator.enabled = true;
            animator.Play(deniedAnim, 0, 0);
            return;
        }
        if(artilleryHover.weapon.price.CanAfford(0))
        {
            artilleryHover.weapon.price.BuyUnit(0);
            SoundManager.instance.PlaySound(boughtSound);
            StartCoroutine(WeaponUnlock());
        }
    }

    public void BuyWorld()
    {
        if(worldHover.world.unlocked)
        {
            return;
        }
        if(!worldHover.world.price.CanAfford(0))
        {
            SoundManager.instance.PlaySound(cantBuy);
            animator.enabled = true;
            animator.Play(deniedAnim, 0, 0);
            return;
        }
        if(worldHover.world.price.CanAfford(0))
        {
            worldHover.world.price.BuyUnit(0);
            SoundManager.instance.PlaySound(boughtSound);
            StartCoroutine(WorldUnlock());
        }
    }
    IEnumerator WeaponUnlock()
    {
        animator.Play(boughtAnim, 0, 0);
        animator.enabled = true;
        artilleryHover.weapon.UnlockItem();
        EnableButton();
        // Waits for the bought clip's length so the animation finishes before the object hides;
        // the unlock has already happened, so disabling the object early only skips the hide.
        yield return new WaitForSeconds(boughtAnimClip.length);
        gameObject.SetActive(false);
    }
    IEnumerator WorldUnlock()
    {
        animator.Play(boughtAnim, 0, 0);
        animator.enabled = true;
        worldHover.world.UnlockItem();
        EnableButton();
        yield return new WaitForSeconds(boughtAnimClip.length);
        gameObject.SetActive(false);
    }

    public void HoverEnter()
    {
        // Hover is ignored while this object is inactive.
        if(!gameObject.activeSelf)
        {
            return;
        }
        animator.Play(hoverAnim, 0, 0);
        SoundManager.instance.PlaySound(hoverClip);
        animator.enabled = true;
    }

    void EnableButton()
    {
        backImage.SetActive(true);
        frontImage.SetActive(true);
    }
    void DisableButton()
    {
        backImage.SetActive(false);
        frontImage.SetActive(false);

    }
    void OnDisable()
    {
        // Every animation call sets enabled back to true, so animation stays off only while this
        // object is disabled.
        animator.enabled = false;
    }
}
