/*
 * Hover effect for a world selection tile: entering lifts and enlarges the block, notifies
 * StatsController and changes the back colour, and leaving undoes it. FixedUpdate eases the block
 * toward its targets. The selected world instead always eases back to its rest scale and position
 * at selectedTransitionRate. Rest values are captured in Start and OnEnable and written back in
 * OnDisable, so a tile disabled mid-animation starts its next cycle from rest.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WorldHover : MonoBehaviour
{
    [SerializeField] float offset;
    [SerializeField] float scaleIncrease;
    [SerializeField] float transitionRate;

    [SerializeField] float selectedTransitionRate;

    [SerializeField] CurrentWorld current;

    [SerializeField] public NewWorld world;

    [SerializeField] Color normalColor;
    [SerializeField] Color selectedColor;
    [SerializeField] Color unseenColor;

    [SerializeField] Image back;

    [SerializeField] RectTransform blockTransform;

    bool entered;

    Vector2 normalScale;
    Vector2 targetScale;

    Vector2 targetPosition;
    Vector2 normalPosition;

    private void Start()
    {
        normalScale = blockTransform.transform.localScale;
        targetScale = normalScale;
        normalPosition = blockTransform.anchoredPosition;
        targetPosition = normalPosition;
    }

    private void OnEnable()
    {
        // Captured again on each enable; OnDisable restored the rest values, so these are not
        // mid-animation values.
        normalScale = blockTransform.transform.localScale;
        targetScale = normalScale;
        normalPosition = blockTransform.anchoredPosition;
        targetPosition = normalPosition;
    }

    private void OnDisable()
    {
        blockTransform.transform.localScale = normalScale;
        blockTransform.anchoredPosition = normalPosition;
    }

    private void FixedUpdate()
    {
        ChangeColor();

        if (current.worldSelected == world.World)
        {
            // Time.deltaTime inside FixedUpdate is the fixed step, so each step blends by the rate
            // times that step.
            blockTransform.transform.localScale = Vector2.Lerp(blockTransform.transform.localScale, normalScale, selectedTransitionRate * Time.deltaTime);
            blockTransform.anchoredPosition = Vector2.Lerp(blockTransform.anchoredPosition, normalPosition, selectedTransitionRate * Time.deltaTime);

            return;
        }

        blockTransform.transform.localScale = Vector2.Lerp(blockTransform.transform.localScale, targetScale, transitionRate * Time.deltaTime);
        blockTransform.anchoredPosition = Vector2.Lerp(blockTransform.anchoredPosition, targetPosition, transitionRate * Time.deltaTime);
    }

    public void OnEnter()
    {
        entered = true;

        StatsController.Instance.StartWorldDisplay(world);

        ChangeMove();
    }

    public void OnExit()
    {
        entered = false;

        StatsController.Instance.StopDisplaying();

        ExitMove();
    }

    void ChangeColor()
    {
        // Priority: selected colour first, then normal while hovered, otherwise unseen.
        if (current.worldSelected == world.World)
        {
            back.color = selectedColor;
            return;
        }

        if (entered)
        {
            back.color = normalColor;
            return;
        }

        back.color = unseenColor;
    }

    void ChangeMove()
    {
        // With offset 10 and scaleIncrease 1.2, the target is 10 units above rest at 1.2 times the
        // rest scale.
        targetPosition = normalPosition + (Vector2.up * offset);

        targetScale = normalScale * scaleIncrease;
    }

    void ExitMove()
    {
        targetPosition = normalPosition;

        targetScale = normalScale;
    }

    public void PlayClick()
    {
        CurrentWorld.Worlds test = current.worldSelected;

        _ = world.World;
    }
}
