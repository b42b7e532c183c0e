/*
 * Jitters a RectTransform by a random offset within magnitude of a start position; LongShake
 * repeats that every frame until duration has elapsed and then puts localPosition back at the
 * start.
 */
using System.Collections;
using UnityEngine;

public static class StaticShake
{
    public static void SingleShake(Vector2 startPosition, RectTransform trans, float magnitude)
    {
        trans.localPosition = startPosition + Random.insideUnitCircle * magnitude;
    }

    public static void ShakeAnchoredTrans(Vector2 startPosition, RectTransform trans, float magnitude)
    {
        trans.anchoredPosition = startPosition + Random.insideUnitCircle * magnitude;
    }

    public static IEnumerator LongShake(Vector2 startPosition,RectTransform trans, float magnitude, float duration)
    {
        float timer = duration;

        // A duration of zero or less skips the jitter and only resets the position.
        while(timer > 0)
        {
            timer -= Time.deltaTime;
            SingleShake(startPosition, trans, magnitude);
            yield return null;
        }

        trans.localPosition = startPosition;
    }
}
