/*
 * Plays one pooled lightning animation with a given texture and returns the object to the pool
 * once the clip's length has passed.
 */
using System.Collections;
using UnityEngine;

public class LightningEffectScript : MonoBehaviour
{
    [SerializeField] Animator animator;
    [SerializeField] MeshRenderer meshRenderer;
    [SerializeField] GameObjectPool lightningPool;

    Coroutine disableRoutine;

    public void PLayLightningEffect(Texture tex, AnimationClip animation)
    {
        meshRenderer.material.SetTexture("_Sprite", tex);
        animator.Play(animation.name, 0, 0);


        // A replay stops the pending timer first, so the object stays out for the full length of
        // the latest clip.
        if (disableRoutine != null) StopCoroutine(disableRoutine);

        disableRoutine = StartCoroutine(DisableObj(animation.length));
    }

    IEnumerator DisableObj(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        lightningPool.DestroyObj(gameObject);
    }

}
