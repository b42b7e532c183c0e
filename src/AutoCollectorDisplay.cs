/*
 * Drives the progress bar for one ore's automatic collection. Start subscribes OreCollect to the
 * shared collector's OnCollected event and OnDestroy removes it. OnEnable looks up the ore's index
 * in the collector's ores array and hides the bar while the ore is locked. Update turns the
 * collector's timer at that index into a slider fill, and each collection of this ore refreshes
 * the scaled time and shakes the bar.
 */
using UnityEngine;


public class AutoCollectorDisplay : MonoBehaviour
{
    [SerializeField] RectTransform barImage;
    [SerializeField] UnityEngine.UI.Image barSprite;
    [SerializeField] UnityEngine.UI.Slider barSlider;


    [SerializeField] private FloatHolder ore;

    [SerializeField] private float shakeMagnitude;
    [SerializeField] private float shakeDuration;

    [SerializeField] GameObject shopSection;

    private Vector2 startPos;

    private int oreIndex;

    float oreTime;

    private void Start()
    {
        OreCollectScript.Instance.OnCollected += OreCollect;
        startPos = barImage.anchoredPosition;
        barSprite.sprite = ore.OreSprite;
        oreTime = ore.oreTime * ore.multipliers.oreTime;
    }
    private void OnEnable()
    {
        oreIndex = ReturnID(ore);

        if (ore.unlocked) return;

        barImage.gameObject.SetActive(false);
        barSlider.gameObject.SetActive(false);
    }
    public void OreCollect(int index)
    {
        if (index != oreIndex) return;
        if (!gameObject.activeSelf) return;

        oreTime = this.ore.oreTime * this.ore.multipliers.oreTime;
        if (barImage.gameObject.activeSelf && shopSection.activeSelf)
        {
            StartCoroutine(StaticShake.LongShake(startPos, barImage, shakeMagnitude, shakeDuration));
        }
        
    }

    private void Update()
    {
        if(!ore.unlocked)  return;

        OreCollectScript collector = OreCollectScript.Instance;

        // With defaultOreTime 10 and oreTime 2 the divisor is 5, so a timer of 1 shows a fill of
        // 0.8.
        barSlider.value = 1 - (collector.timers[oreIndex] / (collector.defaultOreTime / oreTime));

    }
    private int ReturnID(FloatHolder ore)
    {    
        return System.Array.IndexOf(OreCollectScript.Instance.ores, ore); 
    }

    private void OnDestroy()
    {
        OreCollectScript.Instance.OnCollected -= OreCollect;
    }
}
