/*
 * Runs a timed support effect on a block. StartEffect plays the effect's animation and texture
 * through BlockEffect and starts a timer. Update counts the timer down and calls StopSupport at
 * zero, which clears the effect and tells BlockEffect to stop. ContinueAnim replays the current
 * effect if one is set.
 */
using UnityEngine;

public class SupportBlockScript : MonoBehaviour
{
    [SerializeField] private SupportBlockData[] supportDatas;
    [SerializeField] private BlockEffect blockEffect;

    [HideInInspector]
    public SupportBlockData currentEffect;

    private float timer;

    // Start is called before the first frame update
    void Start()
    {
        timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(currentEffect == null)
        {
            return;
        }
        // Counts down only while an effect is set, and stops once the timer is zero or below.
        timer -= Time.deltaTime;
        if(timer > 0)
        {
            return;
        }
        StopSupport();
    }

    public void ContinueAnim()
    {
        if(currentEffect == null)
        {
            return;
        }
        blockEffect.BlockHit(currentEffect.effectAnim, currentEffect.supportBlockTex);
    }

    public void StartEffect(SupportBlockData supportData)
    {
        blockEffect.BlockHit(supportData.effectAnim, supportData.supportBlockTex);
        currentEffect = supportData;
        // Lasts ticks times the clip length, so 3 ticks of a 0.5 s clip give 1.5 s.
        timer = supportData.ticks * supportData.effectAnim.length;
    }

    public void StopSupport()
    {
        currentEffect = null;
        blockEffect.StopEffect(supportDatas);
    }
}
