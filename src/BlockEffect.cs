using System.Collections;
using UnityEngine;

// the effects played over a block: a weapon's effect, the block's hit (or support block) effect, and fire;
// each is an animator playing the effect's animation and a renderer showing the effect's texture.
// a hidden block plays none.
public class BlockEffect : MonoBehaviour
{
    [SerializeField] private Animator effectAnimator;
    [SerializeField] private Renderer effectRenderer;
    [SerializeField] private Animator hitAnimator;
    [SerializeField] private Renderer hitRenderer;
    [SerializeField] private Animator fireAnimator;
    [SerializeField] private Renderer fireRenderer;
    [SerializeField] private SupportBlockScript supportBlockScript;

    private Coroutine effectRoutine;
    private Coroutine hitRoutine;
    private Coroutine fireRoutine;
    private Texture hitTexture;
    private FireData currentFire;

    public void BombEffect(AnimationClip bombAnim, Texture bombTexture, AnimationClip blockAnim, Texture blockTexture)
    {
        FireEffect(bombAnim, bombTexture);
        BlockHit(blockAnim, blockTexture);
    }

    // a weapon's effect over the block, once
    public void FireEffect(AnimationClip anim, Texture texture)
    {
        if (anim == null || !gameObject.activeInHierarchy)
        {
            return;
        }
        Show(effectAnimator, effectRenderer, anim.name, texture);
        if (effectRoutine != null)
        {
            StopCoroutine(effectRoutine);
        }
        effectRoutine = StartCoroutine(EndEffect(anim.name));
    }

    // the block's own hit effect, once; then the support block's effect goes on if it has one
    public void BlockHit(AnimationClip anim, Texture texture)
    {
        if (anim == null || !gameObject.activeInHierarchy)
        {
            return;
        }
        Show(hitAnimator, hitRenderer, anim.name, texture);
        hitTexture = texture;
        if (hitRoutine != null)
        {
            StopCoroutine(hitRoutine);
        }
        hitRoutine = StartCoroutine(EndHit(anim.name));
    }

    // ends the hit effect if it is one of these support blocks' effects
    public void StopEffect(SupportBlockData[] supportDatas)
    {
        foreach (SupportBlockData supportData in supportDatas)
        {
            if (supportData.supportBlockTex != hitTexture)
            {
                continue;
            }
            if (hitRoutine != null)
            {
                StopCoroutine(hitRoutine);
                hitRoutine = null;
            }
            hitRenderer.enabled = false;
            hitTexture = null;
            return;
        }
    }

    // fire starts, then burns in a loop until EndFire
    public void StartFire(FireData fireData)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        currentFire = fireData;
        Show(fireAnimator, fireRenderer, fireData.startAnim, fireData.fireStart);
        if (fireRoutine != null)
        {
            StopCoroutine(fireRoutine);
        }
        fireRoutine = StartCoroutine(FireLoop(fireData));
    }

    public void EndFire()
    {
        if (fireRoutine != null)
        {
            StopCoroutine(fireRoutine);
            fireRoutine = null;
        }
        if (currentFire == null || !gameObject.activeInHierarchy)
        {
            currentFire = null;
            fireRenderer.enabled = false;
            return;
        }
        Show(fireAnimator, fireRenderer, currentFire.endAnim, currentFire.fireEnd);
        fireRoutine = StartCoroutine(FireOut(currentFire.endAnim));
        currentFire = null;
    }

    private void Show(Animator animator, Renderer effect, string anim, Texture texture)
    {
        effect.material.SetTexture("_MainTex", texture);
        effect.enabled = true;
        animator.Play(anim, 0, 0);
    }

    private IEnumerator WaitForAnimation(Animator animator, string anim)
    {
        yield return null;
        while (animator.GetCurrentAnimatorStateInfo(0).IsName(anim) && animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
        {
            yield return null;
        }
    }

    private IEnumerator EndEffect(string anim)
    {
        yield return WaitForAnimation(effectAnimator, anim);
        effectRenderer.enabled = false;
        effectRoutine = null;
    }

    private IEnumerator EndHit(string anim)
    {
        yield return WaitForAnimation(hitAnimator, anim);
        hitRenderer.enabled = false;
        hitTexture = null;
        hitRoutine = null;
        supportBlockScript.ContinueAnim();
    }

    private IEnumerator FireLoop(FireData fireData)
    {
        yield return WaitForAnimation(fireAnimator, fireData.startAnim);
        Show(fireAnimator, fireRenderer, fireData.midAnim, fireData.fireLoop);
        fireRoutine = null;
    }

    private IEnumerator FireOut(string anim)
    {
        yield return WaitForAnimation(fireAnimator, anim);
        fireRenderer.enabled = false;
        fireRoutine = null;
    }

    // no effect shows until one plays; a hidden block shows none, and a block set up again starts clean
    private void Awake()
    {
        HideEffects();
    }

    private void OnDisable()
    {
        HideEffects();
    }

    private void HideEffects()
    {
        effectRoutine = null;
        hitRoutine = null;
        fireRoutine = null;
        effectRenderer.enabled = false;
        hitRenderer.enabled = false;
        fireRenderer.enabled = false;
        hitTexture = null;
        currentFire = null;
    }
}
