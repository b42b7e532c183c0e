/*
 * Plays a sprite sequence after a delay, showing each sprite for a fixed time, then blanks the
 * sprite and hands the object back to its pool.
 */
using System.Collections;
using UnityEngine;

public class SingleBomb : MonoBehaviour
{
    [SerializeField] private SpriteRenderer spr;
    [SerializeField] private ObjectPool pool;

    private Coroutine coroutine;

    public void StartAnimation(Sprite[] sprites, float seconds, float delay)
    {
        // A new start stops the running animation first, so two sequences never fight over the
        // sprite or release the object twice.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        coroutine = StartCoroutine(Animate(sprites, seconds, delay));
    }

    private IEnumerator Animate(Sprite[] sprites, float seconds, float delay)
    {
        spr.sprite = null;
        yield return new WaitForSeconds(delay);

        for (int i = 0; i < sprites.Length; i++)
        {
            spr.sprite = sprites[i];
            yield return new WaitForSeconds(seconds);
        }

        spr.sprite = null;
        coroutine = null;
        pool.DestroyObject(gameObject, this);
    }
}
