/*
 * Drives a UI block for one weapon that grows and rises while hovered and shows its slot number
 * once equipped. OnEnter and OnExit set the hover flag, start or stop the shared stats display,
 * and choose the target pose. FixedUpdate then recolours the background each step and eases the
 * block toward that target, or back to rest if the weapon is equipped. The rest pose is read in
 * Start and OnEnable and put back in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ArtilleryHover : MonoBehaviour
{
    /// <summary>
    /// For example, with offset 10 and scaleIncrease 1.2, a block at scale (1,1) aims for
    /// (1.2,1.2), raised 10 units while hovered.
    /// </summary>
    [SerializeField] private float offset, scaleIncrease, transitionRate, selectedTransitionRate;

    [SerializeField] WeaponsEquipped currentWeapons;

    [SerializeField] public NewWeapon weapon;

    [SerializeField] private Color normalColor, selectedColor, unseenColor;
    [SerializeField] private Image back, icon;
    [SerializeField] private RectTransform blockTransform;

    [SerializeField] TextMeshProUGUI numSelected;
    private bool entered = false;

    /// <summary>
    /// The normal values are the rest pose; the target values are what an unequipped block eases
    /// toward.
    /// </summary>
    Vector2 normalScale, targetScale, targetPosition, normalPosition;
    void Start()
    {
        normalScale = blockTransform.transform.localScale;
        targetScale = normalScale;

        normalPosition = blockTransform.anchoredPosition;
        targetPosition = normalPosition;

        //set icon
        icon.sprite = weapon.icon;

        ChangeColor();
    }

    /// <summary>
    /// Re-reading the pose here drops any hover target left over from before the block was
    /// disabled.
    /// </summary>
    private void OnEnable()
    {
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

        // Equipped wins over hover: an equipped block returns to rest even under the cursor.
        if (isSelected())
        {
            // Each step closes rate times deltaTime of the remaining gap; rate 10 with a 0.02 step
            // closes 20%.
            blockTransform.transform.localScale = Vector2.Lerp(blockTransform.transform.localScale, normalScale, selectedTransitionRate * Time.deltaTime);
            blockTransform.anchoredPosition = Vector2.Lerp(blockTransform.anchoredPosition, normalPosition, selectedTransitionRate * Time.deltaTime);
            // The slot number is one-based, so list index 2 shows "3".
            numSelected.text = ((currentWeapons.weaponsEquipped.IndexOf(weapon)+1).ToString());
            numSelected.gameObject.SetActive(true);
        }
        else 
        {
            numSelected.gameObject.SetActive(false);
            blockTransform.transform.localScale = Vector2.Lerp(blockTransform.transform.localScale, targetScale, transitionRate * Time.deltaTime);
            blockTransform.anchoredPosition = Vector2.Lerp(blockTransform.anchoredPosition, targetPosition, transitionRate * Time.deltaTime);
        }
    }

    public void OnEnter()   //if seen by eyes
    {
        entered = true;

        StatsController.Instance.StartDisplay(weapon.statDatas, weapon);
        ChangeMove();
    }

    public void OnExit()        //if not seen by eyes
    {
        entered = false;

        StatsController.Instance.StopDisplaying();
        ExitMove();
    }

    /// <summary>
    /// Colour priority is equipped, then hovered, then unseen.
    /// </summary>
    void ChangeColor()
    {
        if (isSelected())       //check if your weapon equals this weapon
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

    /// <summary>
    /// Matches by prefab, so any equipped entry sharing this weapon's prefab counts.
    /// </summary>
    bool isSelected()
    {
        foreach(NewWeapon weps in currentWeapons.weaponsEquipped)
        {
            if(weps.prefab == weapon.prefab)
            {
                return true;
            }
        }

        return false;
    }

    void ChangeMove()   //change position of artillery block when seen by eyes
    {
        targetPosition = normalPosition + (Vector2.up * offset);      //this block moves upwards when you mouse over
        targetScale = normalScale * scaleIncrease;        //this block becomes bigger when you mouse over
    }

    void ExitMove()
    {
        targetPosition = normalPosition;
        targetScale = normalScale;

        return;
    }
}
