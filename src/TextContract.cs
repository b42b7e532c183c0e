/*
 * Shows an ore-gain popup for one ore. OnOreGain ignores events for other ores; otherwise it shows
 * the panel, sets the amount text and sprite, and plays either the normal or the critical
 * animation pair with its sound. Update copies the ore's colour to the text every frame, and
 * ResetDisplay clears the ore and hides the popup.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TextContract : MonoBehaviour
{
    [SerializeField] private Animator animator;
    [SerializeField] private string animName;
    [SerializeField] private string critText;
    [SerializeField] private OreGainEvent oreGainEvent;
    [SerializeField] private AudioClip gainSound;
    [SerializeField] private AudioClip critSound;
    [SerializeField] private Animator oreAnimator;
    [SerializeField] private string oreAnim;
    [SerializeField] private string critAnim;
    [SerializeField] private Image oreImage;
    [SerializeField] private Image panel;
    [SerializeField] private TextMeshProUGUI text;
    [HideInInspector]
    public FloatHolder ore;

    private void Update()
    {
        if(ore == null)
        {
            return;
        }
        text.color = ore.color;
    }

    public void OnOreGain(FloatHolder ore, bool crit)
    {
        if (ore == null)
        {
            return;
        }
        // The display's own ore must be assigned before a gain arrives, because its id is compared
        // with the incoming ore's id.
        if(this.ore.id != ore.id)
        {
            return;
        }
        ActivateHolder();
        text.text = NumberLetterConverter.ConvertNumberDouble(ore.oreChange);
        oreImage.sprite = ore.RawOreSprite;
        if (crit)
        {
            // Animators are enabled before Play, and playing from normalized time 0 restarts the
            // state even if it is already running.
            animator.enabled = true;
            animator.Play(critText, 0, 0f);
            oreAnimator.enabled = true;
            oreAnimator.Play(critAnim, 0, 0f);
            SoundManager.instance.PlaySound(critSound);
            // Returning here means a critical gain plays only the critical animations and sound.
            return;
        }
        animator.enabled = true;
        animator.Play(animName, 0, 0f);
        oreAnimator.enabled = true;
        oreAnimator.Play(oreAnim, 0, 0f);
        if(gainSound != null)
        {
            SoundManager.instance.PlaySound(gainSound);
        }
    }

    private void ActivateHolder()
    {
        panel.gameObject.SetActive(true);
        text.gameObject.SetActive(true);
        oreImage.gameObject.SetActive(true);
    }

    public void ResetDisplay()
    {
        ore = null;
        oreImage.sprite = null;
        text.text = null;
        oreImage.gameObject.SetActive(false);
        text.gameObject.SetActive(false);
        panel.gameObject.SetActive(false);
    }

    private float AnimationDuration(string stateName, Animator animator)
    {
        // Returns the length of the state that layer 0 is currently in.
        return animator.GetCurrentAnimatorStateInfo(0).length;
    }
}
