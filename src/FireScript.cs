/*
 * Holds the fire state of one block. InvokeFire starts NewFireRoutine, which waits one frame,
 * starts the fire visuals and deals fireDamage every fireDamageInterval for fireDuration ticks. It
 * then ends the visuals and the FireSound entry. A block that is inactive gets SetStartFire
 * instead; the data is stored and OnEnable ignites it later. When the block is destroyed while
 * burning, FireSpread rolls per-neighbour chances to spread the fire. FireSound's count is kept in
 * step through AddFire, EndFire and OnReset calls. Once a reset is received, isResetting makes
 * both entry points ignore new fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireScript : MonoBehaviour
{
    [SerializeField] private BlockHealth blockHealth;
    [SerializeField] private EmptyEvent reset;
    [SerializeField] private BlockEffect blockEffect;
    [SerializeField] private AudioClip fireLoop;
    [SerializeField] private Vector3Int[] sideBlocks;
    [SerializeField] private HashIntVector3D blockPositions;
    /// <summary>
    /// Shared with the running coroutine; calling InvokeFire again resets it, which renews the burn
    /// time.
    /// </summary>
    int currentTicks;
    bool fireActive;
    Coroutine fireCoroutine;
    FireData currentFireData;
    /// <summary>
    /// Marks a pending fire for an inactive block whose sound has already been counted.
    /// </summary>
    bool startFire;
    public bool isResetting;
    void Start()
    {
        reset.Value += OnReset;
        blockHealth.OnDestroy += FireSpread;
    }

    void OnEnable()
    {
        if(!startFire)
        {
            return;
        }
        InvokeFire(currentFireData);
    }

    public void SetStartFire(FireData fireData)
    {
        if(isResetting)
        {
            return;
        }
        // Counting only the first pending request keeps repeated calls from adding the same fire
        // twice.
        if(!startFire)
        {
           FireSound.instance.AddFire();
        }

        startFire = true;

        currentFireData = fireData;
    }
    public void InvokeFire(FireData fireData)
    {
        if(isResetting)
        {
            return;
        }
        if (fireCoroutine != null && this.gameObject.activeSelf)
        {
            StopCoroutine(fireCoroutine);
        }

        if(!this.gameObject.activeSelf)
        {
            return;
        }

            // Any earlier coroutine has been stopped above, so only one routine runs the burn.
            fireCoroutine = StartCoroutine(NewFireRoutine(fireData));

            currentFireData = fireData; // store for spreading

            // Truncated to whole ticks: a fireDuration of 3.7 gives 3 damage ticks.
            currentTicks = (int)fireData.fireDuration;

            // Skips AddFire when the block is already burning or the sound was counted while
            // pending.
            if(!fireActive && !startFire)
            {
                FireSound.instance.AddFire();
            }
            startFire = false;

            fireActive = true;
            
    }

    IEnumerator NewFireRoutine(FireData fireData)
    {

        // The one-frame wait delays the visuals until after InvokeFire returns.
        yield return null;

        blockEffect.StartFire(fireData);
        float time = 0f;
        // Starting at 0 puts the first damage tick on the loop's first frame; with 3 ticks and a 1
        // s interval, damage lands at about 0, 1 and 2 s.
        float intervalTime = 0f;

        // Loop while ticks remain
        while (currentTicks > 0)
        {
            yield return null;

            // Advance timers
            time += Time.deltaTime;
            intervalTime -= Time.deltaTime;

            // Every interval, apply damage and decrement ticks
 
            if (intervalTime <= 0f)
            {
                blockHealth.TakeDamage(fireData.fireDamage);
                intervalTime = fireData.fireDamageInterval;
                currentTicks--;
            }
        }

        yield return null;


        // Cleanup
        blockEffect.EndFire();
        FireSound.instance.EndFire();
        fireActive = false;
        fireCoroutine = null;
    }

    IEnumerator FireRoutine(FireData fireData)
    {
                if(!fireActive)
        {
            FireSound.instance.AddFire();
        }

        fireActive = true;
        blockEffect.StartFire(fireData);

        float time = 0f;

        while (time < fireData.fireDuration)
        {
            blockHealth.TakeDamage(fireData.fireDamage);
            yield return new WaitForSeconds(fireData.fireDamageInterval);
            time+=fireData.fireDamageInterval;
        }

        blockEffect.EndFire();

        FireSound.instance.EndFire();

        fireActive = false;
        fireCoroutine = null;
    }



    void FireSpread()
    {
        // Spreads only from a block that is burning and has data.
        if(currentFireData == null)
        {
            return;
        }

        if(!fireActive)
        {
            return;
        }


        foreach(Vector3Int side in sideBlocks)
        {
            Vector3Int pos = blockHealth.perfectPos + side;

            if (blockPositions.Value.Contains(pos))
            {
                float randomChain = UnityEngine.Random.Range(0f, 1f);

                if (randomChain < currentFireData.sideChainChance)
                {
                    GameObject block = BlockManager.Instance.GetBlock(pos);
                    FireScript fireScript = block.GetComponentInChildren<FireScript>();

                    #region Set Start Fire
                    // Inactive neighbours store the fire for OnEnable, while active ones ignite at
                    // once.
                    if (!block.activeSelf)
                    {
                        fireScript.SetStartFire(currentFireData);
                    }
                    #endregion

                    #region Invoke Fire
                    if (block.activeSelf)
                    {
                        fireScript.InvokeFire(currentFireData);
                    }
                    #endregion
                }

            }
            
        }
        // The block below gets one separate roll against downChainChance.
        Vector3Int posDown = blockHealth.perfectPos + Vector3Int.down;

        if (!blockPositions.Value.Contains(posDown))
        {
            return;
        }
        if (UnityEngine.Random.Range(0f, 1f) < currentFireData.downChainChance)
        {
            GameObject block = BlockManager.Instance.GetBlock(posDown);
            FireScript fireScript = block.GetComponentInChildren<FireScript>();

            #region Set Start Fire
            if (!block.activeSelf)
            {
                fireScript.SetStartFire(currentFireData);
            }
            #endregion

            #region Invoke Fire
            if (block.activeSelf)
            {
                fireScript.InvokeFire(currentFireData);
            }
            #endregion
        }



    }

    void OnReset()
    {
        // A pending fire was already counted in FireSound, so its count is reset here.
        if (startFire)
            FireSound.instance.OnReset();
        startFire = false;
        // Set before the burning check, so even a block that is not burning ignores later fires.
        isResetting = true;
        if (!fireActive)
            return;

        if (fireCoroutine != null)
            StopCoroutine(fireCoroutine);

        blockEffect.EndFire();

        FireSound.instance.OnReset();

        fireActive = false;
        currentFireData = null;
    }

    /// <summary>
    /// Drops any pending fire and puts out an active one when the block is disabled;
    /// FireSound.instance is checked for null before EndFire.
    /// </summary>
    void OnDisable()
    {
        startFire = false;
        if (!fireActive)
        {
            return;
        }

        StopCoroutine(fireCoroutine);
        blockEffect.EndFire();
        if(FireSound.instance != null)
        {
            FireSound.instance.EndFire();
        }
        fireActive = false;
    }

    void OnDestroy()
    {
        if (fireCoroutine != null)
            StopCoroutine(fireCoroutine);

        // Mirrors the subscriptions made in Start.
        reset.Value -= OnReset;
        blockHealth.OnDestroy -= FireSpread;
    }
}
