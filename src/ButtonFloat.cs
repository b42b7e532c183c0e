/*
 * Bobs a RectTransform up and down around its starting anchored position on a sine wave; x stays
 * fixed, speed sets the frequency and offset the amplitude, so offset 20 swings y by 20 either
 * way.
 */
using UnityEngine;


public class ButtonFloat : MonoBehaviour
{
    [SerializeField] private float speed = 1;
    [SerializeField] private float offset = 20;

    [SerializeField] private RectTransform targetTransform;
    private Vector2 startPosition;
    private void Start()
    {
        startPosition = targetTransform.anchoredPosition;
    }
    void Update()
    {
        float y = startPosition.y + Mathf.Sin(Time.time * speed) * offset;
        targetTransform.anchoredPosition = new Vector2(startPosition.x, y);
    }
}
