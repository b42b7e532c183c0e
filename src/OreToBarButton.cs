/*
 * Displays one ore's result on a panel and animates three numbers counting up from zero over
 * displayTime: raw ore mined, bars made (oreChange × barConversion) and the new total. Displaying
 * marks the panel as taken, so MineReset's search for a free panel skips it until Clear. While
 * counting, each changed value shakes its text, and clicks are throttled to at most one per
 * soundDelay; each counter plays endAnim when it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OreToBarButton : MonoBehaviour
{
    [SerializeField] public float soundDelay;
    [SerializeField] public float displayTime = 0.4f;
    [SerializeField] private Image oreImage;
    [SerializeField] private Image barImage;
    [SerializeField] private Image totalImage;
    [SerializeField] private TextMeshProUGUI oreText;
    [SerializeField] private TextMeshProUGUI barText;
    [SerializeField] private TextMeshProUGUI totalCrafted;
    [SerializeField] private AudioClip clickSound;
    [SerializeField] private AudioClip activateSound;
    [SerializeField] private float shakeOffset;

    [SerializeField] private RectTransform trans;

    [SerializeField] private Animator animator;
    [SerializeField] private string startAnim;
    [SerializeField] private string endAnim;

    private Vector2 startPos;

    public bool Displaying { get; private set; }

    //shows the amount of ore mined and the amount of bars extracted
    public void Display(FloatHolder display)
    {
        startPos = trans.localPosition;
        Displaying = true;
        // A reused panel may still have counters running from a previous ore; stopping them keeps
        // them from writing over the new numbers.
        StopAllCoroutines();
        oreImage.sprite = display.RawOreSprite;
        barImage.sprite = display.OreSprite;
        totalImage.sprite = display.OreSprite;
        
        if (activateSound != null)
        {
            SoundManager.instance.PlaySound(activateSound);
        }
        animator.enabled = true;
        animator.Play(startAnim, 0, 0);


        oreText.color = display.color;
        barText.color = display.color;
        totalCrafted.color = display.color;
        StartCoroutine(AnimateNumber(oreText, display.oreChange, displayTime));
        StartCoroutine(AnimateNumber(barText, display.oreChange * display.barConversion, displayTime));
        StartCoroutine(AnimateNumber(totalCrafted, display.Value, displayTime));
    }

    //goes the number up
    private IEnumerator AnimateNumber(TextMeshProUGUI text, double target, float duration)
    {
        RectTransform textTrans = text.GetComponent<RectTransform>();
        Vector2 startPos = textTrans.localPosition;

        float t = 0;
        string oldValue = "";
        // Click cooldown in seconds. For example, a soundDelay of 0.05 at about 60 fps allows
        // roughly one click every three frames, however fast the text changes.
        float timer = soundDelay;
        var suffix = NumberLetterConverter.ConvertNumberSix(target, out var showTarget);

        while (t < duration)
        {
            t += Time.deltaTime;
            timer -= Time.deltaTime;

            double textValue = System.Math.Floor(Lerp(0, showTarget, t / duration));
            // At 100000 and above, the floored interpolated value is divided by 1000 and the
            // suffix from ConvertNumberSix is appended; smaller targets are shown as a plain
            // integer without a suffix.
            if (target >= 100000)
            {
                textValue /=  Mathf.Pow(10f, 3f);
            }
            string backText = textValue.ToString() + suffix;



            if (target < 100000)
            {
                backText = textValue.ToString();
            }
            text.text = backText;

            //play noise if the value changes
            if (oldValue != backText)
            {
                if (clickSound != null && timer <= 0)
                {
                    SoundManager.instance.PlaySound(clickSound);
                    timer = soundDelay;
                }
            }

            //shake text
            if (oldValue != backText)
            {
                StaticShake.SingleShake(startPos, textTrans, shakeOffset);
            }
            //if done shaking, then stop shaking
            if (oldValue == backText)
            {
                textTrans.localPosition = startPos;
            }
            yield return null;
            oldValue = backText;

        }
        // The loop's floored values can stop short of the target, so the final text is the exact
        // target formatted by ConvertNumberDouble.
        text.text = NumberLetterConverter.ConvertNumberDouble(target);
        textTrans.localPosition = startPos;
        animator.Play(endAnim, 0, 0);
    }

    /// <summary>
    /// Double-precision version of a linear interpolation, so large ore counts do not lose
    /// precision the way float would.
    /// </summary>
    public double Lerp(double a, double b, double t)
    {
        return a + ((b - a) * t);
    }

    /// <summary>
    /// Frees the panel for FindFreeButton in MineReset by clearing Displaying along with hiding it.
    /// </summary>
    public void Clear()
    {
        gameObject.SetActive(false);
        Displaying = false;
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    public bool IsAnimationPlaying(Animator animator)
    {
        if (animator.enabled)
            return animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f;
        else
            return false;
    }
}
