/*
 * Jolts a camera transform to a random offset every frame for a set time, then returns it to its
 * resting local position, with at most one shake coroutine running at a time.
 */
using System.Collections;
using UnityEngine;

// shakes the camera for a time, then puts it back where it was
public class CameraShake : MonoBehaviour
{
    public static CameraShake instance;

    [SerializeField] private Transform cam;

    private Vector3 startPosition;
    private Coroutine shakeRoutine;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void Shake(float duration, float magnitude)
    {
        // A running shake is restarted rather than stacked, and its saved rest position is kept,
        // because the camera is already offset at this point.
        if (shakeRoutine != null)
        {
            StopCoroutine(shakeRoutine);
        }
        else
        {
            startPosition = cam.localPosition;
        }
        shakeRoutine = StartCoroutine(ShakeRoutine(duration, magnitude));
    }

    private IEnumerator ShakeRoutine(float duration, float magnitude)
    {
        float timer = duration;
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            // moved across the camera's view
            cam.localPosition = startPosition + cam.localRotation * (Vector3)(Random.insideUnitCircle * magnitude);
            yield return null;
        }
        cam.localPosition = startPosition;
        shakeRoutine = null;
    }

    private void OnDisable()
    {
        if (shakeRoutine == null)
        {
            return;
        }
        // Deactivating the object stops its coroutines, so the rest position is restored here and
        // the handle cleared, or the camera would stay where the last frame left it.
        cam.localPosition = startPosition;
        shakeRoutine = null;
    }
}
