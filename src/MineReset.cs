/*
 * Runs the sequence shown after a mining run ends. ResetMine keeps only the ores whose oreChange
 * is positive and starts ResetCoroutine. That coroutine plays the extracted animation and then
 * waits on RunSlider, a progress bar showing how much of the size³ block cube was mined; RunSlider
 * may also grow the world or award a prestige cube. Next it shows either the "nothing" text or the
 * ore info, and hands each ore to a free OreToBarButton in turn before enabling the action
 * buttons. Resetted hides all of this and stops the running sequence; resetRoutine is the handle
 * both methods share.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MineReset : MonoBehaviour
{
    [SerializeField] private float startReset;
    [SerializeField] private float resetTime;
    [SerializeField] private float finalTime;
    [SerializeField] private float nothingTextSoundDelay;
    [SerializeField] private GameObject[] buttons;
    [SerializeField] private OreToBarButton[] oreToBarDisplays;
    [SerializeField] private FloatHolder[] listOres;
    [SerializeField] private GameObject nothingText;
    [SerializeField] private GameObject outAmmoText;
    [SerializeField] private GameObject oreInfo;
    [SerializeField] private GameObject oreExtracted;
    [SerializeField] private AudioClip thwack;
    [SerializeField] private string oreStartAnim;
    [SerializeField] private string nothingGainedAnim;

    [SerializeField] private RectTransform fillContainer;
    [SerializeField] private float fillTime;
    [SerializeField] private string startFillAnim;
    [SerializeField] private string fillEmptyAnim;
    [SerializeField] private string fillFullAnim;
    [SerializeField] private float sliderShakeMagnitude;
    [SerializeField] private CurrentWorld world;

    [SerializeField] private GameObject AmountMinedText;
    [SerializeField] private TMPro.TextMeshProUGUI worldLevelNum;
    [SerializeField] private TMPro.TextMeshProUGUI maxLevelText;
    [SerializeField] private TMPro.TextMeshProUGUI textLevel;
    [SerializeField] private Animator levelText;
    [SerializeField] private GameObject slider;
    [SerializeField] private HashIntVector3D blockPositions;


    [SerializeField] private AudioClip sliderEmptySound;
    [SerializeField] private AudioClip sliderFullSound;
    [SerializeField] private AudioClip sliderFillingSound;

    [SerializeField] private GameObject prestigeLevel;
    [SerializeField] private GameObject prestigeExplain;
    [SerializeField] private FloatHolder prestigeCubes;
    [SerializeField] private GameObject prestigePicker;
    [SerializeField] private IntHolder cubesUnlocked;
    [SerializeField] private IntHolder cubesMultiplier;

    /// <summary>
    /// Handle of the running ResetCoroutine, so that ResetMine and Resetted can stop it before it
    /// is started again or torn down.
    /// </summary>
    private Coroutine resetRoutine;

    //resets all temp ores and begins to show them
    public void ResetMine()
    {
        // Stopping the previous sequence first keeps two runs from animating the same displays at
        // once.
        if (resetRoutine != null)
        {
            StopCoroutine(resetRoutine);
        }
        List<FloatHolder> newOres = new List<FloatHolder>();
        // At or above max size the prestige explanation starts hidden; RunSlider turns it back on
        // only when a cube is awarded.
        if (world.ReturnWorld().size >= world.ReturnWorld().maxSize)
        {
            prestigeExplain.SetActive(false);
        }
        if (world.ReturnWorld().prestigeUnlocked)
        {
            prestigePicker.SetActive(true);
        }
        foreach (var ore in listOres)
        {
            // Ores that gained nothing are dropped here, so an empty list later selects the
            // "nothing gained" branch.
            if (ore.oreChange > 0) { newOres.Add(ore); }
        }
        resetRoutine = StartCoroutine(ResetCoroutine(newOres));
    }

    //shows a new ore in the findout sequence
    private void FindFreeButton(FloatHolder ore)
    {
        // Takes the first display whose Displaying flag is false; if every display is busy, the
        // ore is not shown. Display sets the flag and Clear resets it.
        foreach (var button in oreToBarDisplays)
        {
            if (!button.Displaying)
            {
                button.gameObject.SetActive(true);
                button.Display(ore);
                break;
            }
        }
    }

    //play a sound delayed
    private IEnumerator DelaySound(float delay, AudioClip sound)
    {
        yield return new WaitForSeconds(delay);
        SoundManager.instance.PlaySound(sound);
    }

    //shows ores and buttons
    private IEnumerator ResetCoroutine(List<FloatHolder> ores)
    {
        //animates the ore text in
        oreExtracted.GetComponent<Animator>().Play(oreStartAnim, 0, 0);
        SoundManager.instance.PlaySound(thwack);
        //wait until pick whacks ore
        yield return new WaitForSeconds(startReset);

        // The slider runs to completion, including its fill and end animations, before any ore
        // result appears.
        yield return RunSlider();


        //show the nothing and out of ammo text
        if (ores.Count == 0)
        {
            // Empty list: only the "nothing" text appears, and its thwack is delayed to match the
            // animation.
            nothingText.SetActive(true);

            nothingText.GetComponent<Animator>().Play(nothingGainedAnim, 0, 0);
            StartCoroutine(DelaySound(nothingTextSoundDelay, thwack));
        }
        else
        {
            oreInfo.SetActive(true);
            oreInfo.GetComponent<Animator>().Play(oreStartAnim, 0, 0);
            SoundManager.instance.PlaySound(thwack);
        }
        //reset the ore
        yield return new WaitForSeconds(startReset);

        if (world.ReturnWorld().prestigeUnlocked)
        {
            prestigePicker.SetActive(true);
        }

        // index counts ores already shown. It decides whether the buttons turn on inside the loop
        // or after finalTime.
        int index = 0;
        foreach (var ore in ores)
        {
            //get a new free button
            FindFreeButton(ore);
            //wait 
            yield return new WaitForSeconds(resetTime);
            // Buttons switch on after the second ore's wait, so with three or more ores they
            // appear while the rest are still being revealed.
            if (index == 1)
            {
                //enable buttons
                foreach (var button in buttons)
                {
                    button.SetActive(true);
                }
            }
            index++;
        }
        StartCoroutine(ResetTime(oreToBarDisplays[0].displayTime));
        // Pause before the closing check, giving the last counters time to run.
        yield return new WaitForSeconds(finalTime);

        //enable buttons
        if (index <= 1)
        {
            foreach (var button in buttons)
            {
                button.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Picks which level labels to show, may apply a size upgrade or prestige award, then fills the
    /// bar to the mined fraction. It waits on the slider animator so the caller can resume only
    /// after everything has played.
    /// </summary>
    private IEnumerator RunSlider()
    {
        AmountMinedText.SetActive(true);
        var blocksLeft = blockPositions.Value.Count;
        
        if (world.ReturnWorld().size >= world.ReturnWorld().maxSize)
        {
            // A prestige cube is awarded only when the world is at max size, fully mined (no
            // blocks left) and currentPrestige equals maxPrestige. Raising maxPrestige afterwards
            // stops the same cube being awarded twice.
            if (world.ReturnWorld().currentPrestige == world.ReturnWorld().maxPrestige && blocksLeft == 0)
            {
                prestigeLevel.gameObject.SetActive(true);
                prestigeExplain.gameObject.SetActive(true);
                world.ReturnWorld().maxPrestige++;

                // Only the first prestige, when maxPrestige goes from 0 to 1, raises the cube
                // multiplier and refreshes the furnace collectors.
                if (world.ReturnWorld().maxPrestige == 1)
                {
                    cubesMultiplier.Value++;
                    Furnaces.instance.SetCollectors();
                }

                worldLevelNum.gameObject.SetActive(true);
                textLevel.gameObject.SetActive(false);

                prestigeCubes.ValueChanged(1);
                cubesUnlocked.Value++;

                // Achievement checks sit on the unlocked-cube count: one for the very first cube
                // and one at 30 or more.
                if (cubesUnlocked.Value == 1 && !AchievementsScript.IsThisAchievementUnlocked("You Get A Cube"))
                {
                    AchievementsScript.UnlockAchievement("You Get A Cube");
                }
                if (cubesUnlocked.Value >= 30 && !AchievementsScript.IsThisAchievementUnlocked("Cube Collector"))
                {
                    AchievementsScript.UnlockAchievement("Cube Collector");
                }
                prestigeCubes.UnlockItem();
                prestigeCubes.unlocked = true;
                prestigeCubes.unlockNotify = true;
                world.ReturnWorld().prestigeUnlocked = true;
            }
            else if (world.ReturnWorld().prestigeUnlocked)
            {
                prestigeLevel.gameObject.SetActive(true);
                prestigeExplain.gameObject.SetActive(false);

                worldLevelNum.gameObject.SetActive(true);
                textLevel.gameObject.SetActive(false);

            }
            // Runs after the award branch above, so a world that has just unlocked prestige skips
            // this reset of the labels.
            if (!world.ReturnWorld().prestigeUnlocked)
            {
                worldLevelNum.gameObject.SetActive(true);
                textLevel.gameObject.SetActive(true);

                prestigeLevel.gameObject.SetActive(false);
                prestigeExplain.gameObject.SetActive(false);
            }
        }

        if (world.ReturnWorld().size < world.ReturnWorld().maxSize)
        {
            prestigeLevel.gameObject.SetActive(false);
            prestigeExplain.gameObject.SetActive(false);
            worldLevelNum.gameObject.SetActive(true);
            textLevel.gameObject.SetActive(true);
        }



        slider.SetActive(true);
        // The bar is collapsed to zero width so every run fills from empty.
        fillContainer.localScale = new Vector3(0, fillContainer.localScale.y);

        AmountMinedText.GetComponent<Animator>().Play(oreStartAnim, 0, 0);

        //fill container to show ores left
        var currentLvl = world.ReturnWorld().size;
        if (world.ReturnWorld().prestigeUnlocked == false)
        {
            // Before prestige, the label shows levels gained since the start. For example,
            // startSize 3 and size 5 display "2".
            worldLevelNum.text = (world.ReturnWorld().size - world.ReturnWorld().startSize).ToString();
        }

        if (world.ReturnWorld().prestigeUnlocked)
        {
            worldLevelNum.text = world.ReturnWorld().maxPrestige.ToString();
        }
        
        // The world is a cube with side currentLvl. For example, size 4 gives 64 blocks; 16 left
        // means 48 mined and a target of 0.75.
        int worldSize = currentLvl * currentLvl * currentLvl;
        int currentAmount = worldSize - blocksLeft;
        float target = (float)currentAmount / (float)worldSize;
        var sliderAnimator = slider.GetComponent<Animator>();
        // Nothing was mined: only the empty animation plays and the bar stays at zero.
        if (blocksLeft == worldSize)
        {
            SoundManager.instance.PlaySound(sliderEmptySound);
            sliderAnimator.Play(fillEmptyAnim, 0, 0);

            while (IsAnimationPlaying(sliderAnimator))
            {
                yield return null;
            }
        }

        // Partly mined: the bar fills to the fraction, then the empty animation signals that the
        // level was not finished.
        if (blocksLeft > 0 && blocksLeft < worldSize)
        {
            sliderAnimator.Play(startFillAnim, 0, 0);
            yield return LerpSlider(target);
            sliderAnimator.Play(fillEmptyAnim, 0, 0);
            SoundManager.instance.PlaySound(sliderEmptySound);
            while (IsAnimationPlaying(sliderAnimator))
            {
                yield return null;
            }
        }

        if (blocksLeft == 0)
        {
            // A fully mined world below max size grows by one. target was computed from the old
            // size, so it is exactly 1 and the bar fills completely.
            if (world.ReturnWorld().size < world.ReturnWorld().maxSize)
            {
                world.ReturnWorld().size++;
                if (!AchievementsScript.IsThisAchievementUnlocked("The Cube Gets Thicc"))
                {
                    AchievementsScript.UnlockAchievement("The Cube Gets Thicc");
                }
            }
            sliderAnimator.Play(startFillAnim, 0, 0);
            yield return LerpSlider(target);
            if (world.ReturnWorld().size <= world.ReturnWorld().maxSize && !world.ReturnWorld().prestigeUnlocked)
            {
                worldLevelNum.text = (world.ReturnWorld().size - world.ReturnWorld().startSize).ToString();
                textLevel.gameObject.SetActive(true);
                prestigeLevel.SetActive(false);
            }
            if (world.ReturnWorld().prestigeUnlocked)
            {
                worldLevelNum.text = world.ReturnWorld().maxPrestige.ToString();
                textLevel.gameObject.SetActive(false);
                prestigeLevel.SetActive(true);
            }
            sliderAnimator.Play(fillFullAnim, 0, 0);
            SoundManager.instance.PlaySound(sliderFullSound);
            // Waiting here delays the ore reveal in ResetCoroutine until the full animation ends.
            while (IsAnimationPlaying(sliderAnimator))
            {
                yield return null;
            }
        }

        yield return null;
    }

    /// <summary>
    /// Scales the fill from 0 to target over fillTime. Each time the whole percentage changes, the
    /// pitch passed to the filling sound rises by 0.01 and the slider shakes once around its
    /// starting position. For example, a target of 0.75 yields about 75 such steps.
    /// </summary>
    private IEnumerator LerpSlider(float target)
    {
        float timer = 0;
        int oldPercentTarget = 0;

        RectTransform sliderRect = slider.GetComponent<RectTransform>();
        Vector2 startPosition = sliderRect.localPosition;
        SoundManager.instance.PlaySound(sliderFillingSound);
        float pitch = 0;
        while (timer <= fillTime)
        {
            var value = Mathf.Lerp(0, target, timer / fillTime);
            int percent = (int)Mathf.Floor(value * 100);
            fillContainer.localScale = new Vector2(value, fillContainer.transform.localScale.y);

            if (percent != oldPercentTarget)
            {
                pitch += 0.01f;
                SoundManager.instance.PlaySound(sliderFillingSound, pitch);
                StaticShake.SingleShake(startPosition, sliderRect, sliderShakeMagnitude);
            }

            oldPercentTarget = percent;
            timer += Time.deltaTime;
            yield return null;
        }
        // The last loop frame can stop short of target, so the final width is set exactly.
        fillContainer.localScale = new Vector2(target, fillContainer.transform.localScale.y);
        yield return null;
    }

    private IEnumerator ResetTime(float seconds)
    {
        yield return new WaitForSeconds(seconds);
    }
    /// <summary>
    /// Checks layer 0 only: a normalized time below 1 means the current state has not finished one
    /// pass. A disabled animator reports false, so the wait loops above cannot hang on it.
    /// </summary>
    public bool IsAnimationPlaying(Animator animator)
    {
        if (animator.enabled)
            return animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f;
        else
            return false;
    }

    /// <summary>
    /// Undoes the displays shown by the sequence: it frees every ore display, hides the buttons,
    /// texts and slider, and stops the sequence if it is still running.
    /// </summary>
    public void Resetted()
    {
        foreach (var button in oreToBarDisplays)
        {
            button.Clear();
        }
        foreach (var button in buttons)
        {
            button.SetActive(false);
        }

        nothingText.SetActive(false);
        outAmmoText.SetActive(false);
        oreInfo.SetActive(false);
        AmountMinedText.SetActive(false);
        slider.SetActive(false);
        if (resetRoutine != null)
        {
            StopCoroutine(resetRoutine);
        }
    }
}
