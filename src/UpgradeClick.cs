/*
 * Plays the feedback for an upgrade button. Bought, completed, cannot-buy and maxed clicks each
 * restart an animation and play a clip, and hovering plays a sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UpgradeClick : MonoBehaviour
{
    [SerializeField] Animator animator;
    [SerializeField] string boughtAnim;
    [SerializeField] string completedAnim;
    [SerializeField] string cannotBuyAnim;
    [SerializeField] string hoverAnim;
    [SerializeField] AudioClip upgradeBought;
    [SerializeField] AudioClip upgradeComplete;
    [SerializeField] AudioClip cannotUpgrade;
    [SerializeField] AudioClip maxedUpgradeClicked;
    [SerializeField] AudioClip upgradeHover;
    [SerializeField] BoolHolder upgradeShake;

    public void PlayBought()
    {
        // Each method first re-enables the animator, then restarts the state from its beginning on
        // layer 0, so repeated clicks replay it.
        animator.enabled = true;
        animator.Play(boughtAnim, 0, 0.0f);
        SoundManager.instance.PlaySound(upgradeBought);
    }
    public void PlayComplete()
    {
        animator.enabled = true;
        animator.Play(completedAnim, 0, 0.0f);
        SoundManager.instance.PlaySound(upgradeComplete);
    }
    public void PlayRedCannotBuy()
    {
        animator.enabled = true;
        animator.Play(cannotBuyAnim, 0, 0.0f);
        SoundManager.instance.PlaySound(cannotUpgrade, 0);
    }

    public void PlayMaxCannotBuy()
    {
        animator.enabled = true;
        animator.Play(cannotBuyAnim, 0, 0.0f);
        // Maxed clicks reuse the cannot-buy animation but play a different sound.
        SoundManager.instance.PlaySound(maxedUpgradeClicked, 0);
    }

    public void PlayHoverAnim()
    {
        SoundManager.instance.PlaySound(upgradeHover, 0);
        // The hover sound always plays, but the hover animation runs only while upgradeShake is
        // true.
        if (!upgradeShake.Value)
            return;
        animator.enabled = true;
        animator.Play(hoverAnim, 0, 0.0f);
    }
}
