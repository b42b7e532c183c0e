/*
 * Shows one ore's amount in a panel and reacts to the ore's events. Awake subscribes to
 * ValueChange, plus unlockEvent on crafting panels, and sets the starting visibility from the
 * ore's unlocked flag. Each later change either reveals a locked ore or replays the animations
 * with a shake. Start stores the panel scales and subscribes to MaterialShow to swap the gold and
 * normal sprites. ChangeSize and UnChangeSize share their progress through currentT.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OreValueScript : MonoBehaviour
{
    [SerializeField] public FloatHolder ore;    
    [SerializeField] private TextMeshProUGUI textBox;
    [SerializeField] private Animator textAnimator;
    [SerializeField] private Animator oreAnimator;
    [SerializeField] private string oreAnim;
    [SerializeField] private string textAnim;
    [SerializeField] private float magnitudeShake = 2f;
    [SerializeField] private float shakeDuration = 0.1f;
    [SerializeField] private bool isCrafting;
    [SerializeField] private Sprite goldPanel;
    [SerializeField] private Sprite normalPanel;
    [SerializeField] private Image panel;
    [SerializeField] private RectTransform panelRect;
    [SerializeField] private float scaleDuration;
    [SerializeField] private float finalScale;
    [SerializeField] private MaterialShow materialShow;

    private CraftingUnlock craftingUnlock;
    private RectTransform textBoxRect;

    private Coroutine changeSize;
    private Coroutine unChangeSize;

    private Vector3 startScale;
    private Vector3 targetScale;

    private Vector2 startPos;

    /// <summary>
    /// Scale animation progress from 0 to 1, shared so either coroutine starts from the other's
    /// position.
    /// </summary>
    private float currentT;
    void Awake()
    {
        textBoxRect = textBox.gameObject.GetComponent<RectTransform>();
        startPos = textBoxRect.localPosition;
        ore.ValueChange += ValueChanged;
        if (isCrafting)
        {
            craftingUnlock = gameObject.GetComponent<CraftingUnlock>();
            ore.unlockEvent += UnlockCrafter;
        }
        textBox.faceColor = ore.color;



        // A locked normal panel hides and a crafting panel is disabled or enabled; only an
        // unlocked normal panel refreshes now. The ValueChange subscription stays while the panel
        // is hidden, so a later change can reveal it.
        if (!ore.unlocked && !isCrafting)
        {
            gameObject.SetActive(false);
        }else if (isCrafting && !ore.unlocked)
        {
            craftingUnlock.DisableIt();
        }else if (ore.unlocked && isCrafting)
        {
            craftingUnlock.EnableIt();
        }
        else
        {
            ValueChanged();
        }
        
    }

    private void Start()
    {
        startScale = new Vector3(panelRect.localScale.x, panelRect.localScale.y, 1);
        targetScale = new Vector3(panelRect.localScale.x * finalScale, panelRect.localScale.y * finalScale, 1);
        textBox.text = NumberLetterConverter.ConvertNumberDouble(ore.Value);
        materialShow.Show += ShowBuy;
        materialShow.UnShow += UnShowBuy;
    }

    private void Update()
    {
        // Copied every frame so colour changes on the ore show without an event.
        textBox.faceColor = ore.color;
    }

    public void ValueChanged()
    {
        textBox.text = NumberLetterConverter.ConvertNumberDouble(ore.Value);

        if (ore.unlocked)
        {
            oreAnimator.enabled = true;
            textAnimator.enabled = true;
            oreAnimator.Play(oreAnim, 0, 0);
            textAnimator.Play(textAnim, 0, 0);
            StartCoroutine(StaticShake.LongShake(startPos, textBoxRect, magnitudeShake, shakeDuration));
        }
        else
        {
            // The first change of a locked ore unlocks it and shows the panel without animating.
            ore.unlocked = true;
            gameObject.SetActive(true);
        }
    }

    private void OnDestroy()
    {
        ore.ValueChange -= ValueChanged;
        materialShow.Show -= ShowBuy;
        materialShow.UnShow -= UnShowBuy;

        if (isCrafting)
        {
            ore.unlockEvent -= UnlockCrafter;
        }
    }

    public void ShowBuy(FloatHolder ore)
    {
        // Every panel hears every ore, so this check keeps the highlight on the matching, unlocked
        // panel.
        if (!ore.unlocked || ore != this.ore)
        {
            return;
        }
        panel.sprite = goldPanel;
    }

    public void UnShowBuy(FloatHolder ore)
    {
        if (!ore.unlocked || ore != this.ore)
        {
            return;
        }
        panel.sprite = normalPanel;
    }

    public IEnumerator ChangeSize()
    {
        // With scaleDuration 0.5 and currentT 0.4 the timer starts at 0.2, leaving 0.3 s; at
        // currentT 1 the loop is skipped and the scale snaps to targetScale.
        float timer = currentT * scaleDuration;
        while(timer < scaleDuration)
        {
            yield return null;
            timer += Time.deltaTime;
            currentT = timer  / scaleDuration;
            panelRect.localScale = Vector3.Lerp(startScale, targetScale, currentT);
        }
        panelRect.localScale = targetScale;
    }
    public IEnumerator UnChangeSize()
    {
        // Same timing, lerping back toward startScale, so a currentT of 1 snaps straight to
        // startScale.
        float timer = currentT * scaleDuration;
        while (timer < scaleDuration)
        {
            yield return null;
            timer += Time.deltaTime;
            currentT = timer / scaleDuration;
            panelRect.localScale = Vector3.Lerp(targetScale, startScale, currentT);
        }
        panelRect.localScale = startScale;
    }

    public void UnlockCrafter()
    {
        craftingUnlock.EnableIt();
    }
}
