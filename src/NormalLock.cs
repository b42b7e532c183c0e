using UnityEngine;
using UnityEngine.UI;

public class NormalLock : MonoBehaviour
{
    // lock used for cash and world menu. has play purchase sound check script first to check if the player can afford the button or not

    [SerializeField] private UnlockedClass converter;

    [SerializeField] private Animator animator;
    [SerializeField] private string hoverAnim;
    [SerializeField] private string deniedAnim;
    [SerializeField] private Image lockImage;
    [SerializeField] private AudioClip cantBuy;

    [SerializeField] private GameObject backImage, frontImage;

    // play sound and trigger animation
    public void Clicked()
    {
        SoundManager.instance.PlaySound(cantBuy);
        animator.enabled = true;
        animator.Play(deniedAnim, 0, 0f);
    }
    // play unique hover animation. hover animation defult stored in converter button
    public void HoverEnter()
    {
        if(!this.gameObject.activeSelf)
        {
            return;
        }

        animator.Play(hoverAnim, 0, 0f);
        animator.enabled = true;
    }
}
