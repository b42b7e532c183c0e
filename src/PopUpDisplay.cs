/*
 * Shared tooltip for upgrades. UpdatePopUp (priced) and UpdateLocked (locked text) fill the panel,
 * park it off screen, activate it, and after popUpDelay place it above or below the upgrade and
 * play its animation. A newer call cancels a pending placement. DisablePop hides the panel and
 * withdraws the material highlight for the last priced upgrade.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class PopUpDisplay : MonoBehaviour
{
    [SerializeField] private float popUpDelay = 0.2f;
    [SerializeField] private GameObject display;

    [SerializeField] private TextMeshProUGUI popUpDescription;
    [SerializeField] private TextMeshProUGUI popUpUpgradeNumber;
    [SerializeField] private PriceDisplayScript priceDisplayScript;
    [SerializeField] private VectorDouble popPosition;
    [SerializeField] private float offset;
    [SerializeField] private Camera cam;
    [SerializeField] private Transform PopUp;
    [SerializeField] private RectTransform descriptionRect;
    [SerializeField] private RectTransform priceRect;
    [SerializeField] private RectTransform canvasRect;

    [SerializeField] private string animName;
    [SerializeField] private Animator popUpAnimator;

    [SerializeField] private CurrentLanguage currentLanguage;
    [SerializeField] private ArrowUpdate arrowUpdate;
    [SerializeField] private MaterialShow materialShow;

    private Coroutine popUpRoutine;

    public static PopUpDisplay instance;

    private Price currentPrice;
    private void Awake()
    {
        // The first instance stays as the shared one; later instances leave it in place.
        if (instance != null) { return; }
        instance = this;
    }

    private IEnumerator PopUpDelay(Vector2 upgradePos, Vector2 topPos, Vector2 bottomPos)
    {
        yield return new WaitForSeconds(popUpDelay);
        SetPosition(upgradePos, topPos, bottomPos);
        popUpAnimator.Play(animName, 0, 0);
    }
    public void UpdatePopUp(string description, int upgradesBought, int maxUpgrade, Price price, Vector2 upgradePos, Vector2 topPos, Vector2 bottomPos)
    {
        ChangeFont();
        priceDisplayScript.DisplayPrice(price, upgradesBought);
        popUpUpgradeNumber.text = $"{upgradesBought}/{maxUpgrade}";
        popUpDescription.text = description;
        // Parked far off screen so the panel does not flash at its previous spot while the delayed
        // placement is pending.
        PopUp.transform.position = new Vector2(10000, 0);
        display.SetActive(true);
        currentPrice = price;
        materialShow.ShowEvent(currentPrice);
        if (popUpRoutine != null) { StopCoroutine(popUpRoutine); }

        popUpRoutine = StartCoroutine(PopUpDelay(upgradePos, topPos, bottomPos));
        
    }
    public void UpdateLocked(LocalString whatsLocked, int upgradesBought, int maxUpgrade, Vector2 upgradePos, Vector2 topPos, Vector2 bottomPos)
    {
        ChangeFont();
        priceDisplayScript.HidePrice();
        popUpUpgradeNumber.text = "";
        popUpDescription.text = whatsLocked.GetText(currentLanguage.language);
        PopUp.transform.position = new Vector2(10000, 0);
        display.SetActive(true);
        if (popUpRoutine != null) { StopCoroutine(popUpRoutine); }

        popUpRoutine = StartCoroutine(PopUpDelay(upgradePos, topPos, bottomPos));
    }

    public void ChangeFont()
    {
        popUpDescription.font = currentLanguage.GetFont(currentLanguage.language);
    }

    public void DisablePop()
    {
        if (popUpRoutine != null) { StopCoroutine(popUpRoutine); }

        display.SetActive(false);
        // Returns early if no priced pop-up has been shown yet, since there is then no price to
        // withdraw the material highlight for.
        if(currentPrice == null) {  return; }
        materialShow.UnShowEvent(currentPrice);
    }

    /// <summary>
    /// Refreshes the count and price of a panel that is already open, without moving it.
    /// </summary>
    public void UpdateUpgradeNumber(int upgradesBought, int maxUpgrade, Price price)
    {
        popUpUpgradeNumber.text = $"{upgradesBought}/{maxUpgrade}";
        priceDisplayScript.DisplayPrice(price, upgradesBought);
    }

    /// <summary>
    /// The panel goes below the upgrade only when the lower position fits on screen and the upper
    /// one does not; every other case uses above. panelSize is half the combined height of the
    /// price and description areas, scaled by the canvas. For example, heights 100 and 200 at scale
    /// 0.5 give 75. Each candidate centre is offset plus 75 beyond the upgrade edge, and the fit
    /// test uses the panel's far edge, a further 75 out.
    /// </summary>
    private void SetPosition(Vector2 upgradePos, Vector2 topPos, Vector2 bottomPos)
    {
        Vector2 top = cam.WorldToScreenPoint(topPos);
        Vector2 bottom = cam.WorldToScreenPoint(bottomPos);
        var panelSize = (priceRect.rect.height + descriptionRect.rect.height) * canvasRect.localScale.y / 2;
        var width = descriptionRect.rect.width * canvasRect.localScale.x;

        Vector2 belowPosition = new Vector2(bottom.x, bottom.y - offset - panelSize);
        Vector2 abovePosition = new Vector2(top.x, top.y + offset + panelSize);

        Vector2 belowPositionTop = new Vector2(belowPosition.x, belowPosition.y - panelSize);
        Vector2 abovePositionGround = new Vector2(abovePosition.x, abovePosition.y + panelSize);

        if (InScreen(belowPositionTop) && !InScreen(abovePositionGround))
        {
            //use below
            SetPanelPos(belowPosition, width);

        }
        else if (!InScreen(belowPositionTop) && InScreen(abovePositionGround))
        {
            //use above

            SetPanelPos(abovePosition, width);
        }
        else if (InScreen(belowPositionTop) && InScreen(abovePositionGround))
        {
            //use above
            SetPanelPos(abovePosition, width);

        }
        else if (!InScreen(belowPositionTop) && !InScreen(abovePositionGround))
        {
            //use above
            SetPanelPos(abovePosition, width);
        }
    }

    private bool InScreen(Vector2 position)
    {
        // The bounds are strict, so a point exactly on the screen edge counts as off screen.
        return position.x > 0 && position.x < Screen.width && position.y > 0 && position.y < Screen.height;
    }
    /// <summary>
    /// Clamps x, places the panel, then measures where its visible centre actually ended up and
    /// shifts it by the difference, so that centre lands on the clamped point.
    /// </summary>
    public void SetPanelPos(Vector2 position, float width)
    {
        Vector2 clampedPostion = ClampXToScreen(position,width);

        PopUp.position = clampedPostion;
        Vector2 currentCenter = ReturnPanelCenter();

        // Calculate difference between current center and desired position
        Vector2 difference = clampedPostion - currentCenter;

        PopUp.position += (Vector3)difference;
    }

    public Vector2 ReturnPanelCenter()
    {
        // The visible centre is the midpoint between the bottom of the price area and the top of
        // the description.
        var priceH = new Vector2(priceRect.transform.position.x, priceRect.transform.position.y - (priceRect.rect.height/2));
        var descH = new Vector2(descriptionRect.transform.position.x, descriptionRect.transform.position.y + (descriptionRect.rect.height / 2));

        return (priceH + descH) / 2;
    }

    public Vector2 ClampXToScreen(Vector2 screenPosition, float elementSize)
    {
        // Calculate left and right boundaries considering element size
        float leftBoundary = elementSize / 2;
        // Keeps the whole width on screen. For example, a width of 400 on a 1920-wide screen
        // limits x to the range 200 to 1720.
        float rightBoundary = Screen.width - (elementSize / 2);

        // Clamp and return new position
        return new Vector2(Mathf.Clamp(screenPosition.x, leftBoundary, rightBoundary), screenPosition.y);
    }
}
