/*
 * Covers a cash converter button while it is still locked and plays denied or hover feedback. On
 * enable it reads the converter's unlocked flag: if set, the lock hides itself and shows the
 * button pieces; otherwise those pieces are hidden so only the lock shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockScriptMove : MonoBehaviour
{
    [SerializeField] private ButtonCash converter;

    [SerializeField] private Animator animator;
    [SerializeField] private string hoverAnim;
    [SerializeField] private string deniedAnim;
    [SerializeField] private Image lockImage;
    [SerializeField] private AudioClip cantBuy;

    [SerializeField] private GameObject backImage, frontImage, button;
    [SerializeField] private AudioClip hoverClip;
    private void OnEnable()
    {
        // switches images based on wether its been purchased or not
        if(converter.converter.unlocked)
        {
            // The return skips DisableButton, which would hide the pieces just shown.
            this.gameObject.SetActive(false);
            EnableButtons();
            return;
        }
        
        DisableButton();
    }

    // sound and anim for clicked
    public void Clicked()
    {
        SoundManager.instance.PlaySound(cantBuy);
        animator.enabled = true;
        // A normalized time of 0 restarts the denied clip even mid-play.
        animator.Play(deniedAnim, 0, 0f);
    }

    //sound and anim motion for hover
    public void HoverEnter()
    {
        // Once the lock has hidden itself for an unlocked converter, hovering gives no feedback.
        if(!this.gameObject.activeSelf)
        {
            return;
        }

        animator.Play(hoverAnim, 0, 0f);
        SoundManager.instance.PlaySound(hoverClip);
        animator.enabled = true;
    }

    private void EnableButtons()
    {
        backImage.SetActive(true);
        frontImage.SetActive(true);
        button.SetActive(true);
    }
    private void DisableButton()
    {
        backImage.SetActive(false);
        frontImage.SetActive(false);
        button.SetActive(false);
    }
}
