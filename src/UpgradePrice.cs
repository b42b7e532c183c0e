/*
 * Shows an upgrade's popup after the pointer rests on it. Entering starts a coroutine that waits
 * popUpTimer seconds, then fills the shared PopUpDisplay with either the lock text or the
 * description, counts and price. Leaving hides the popup and cancels any pending wait. Other
 * components write description and call UpdatePopUp to refresh the counts while the popup is open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Pairs a lock reason with the localized text shown when the upgrade is locked for that reason.
/// </summary>
[System.Serializable]
public class LockType
{
    public LockTypes lockType;
    public LocalString textAttached;

}

public class UpgradePrice : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] ButtonPrice buttonPrice;
    [SerializeField] PriceEvent upgradePrice;
    [SerializeField] VectorDouble popUpPos;
    [SerializeField] BoolHolder activePop;
    [SerializeField] float popUpTimer;
    [SerializeField] bool isUpgrade;

    [SerializeField] float panelOffset; //top right
    [SerializeField] float offset; //price offset

    [SerializeField] LockType[] lockTypes;

    [SerializeField] LockTypes lockType;

    [HideInInspector] public string description;

    Coroutine hoverRoutine;

    float number1, number2;



    public void OnPointerEnter(PointerEventData eventData)
    {
        
        // Stopping any earlier coroutine restarts the wait, so only one is ever pending.
        if(hoverRoutine != null)
            StopCoroutine(hoverRoutine);

        hoverRoutine = StartCoroutine(Hover());
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        PopUpDisplay.instance.DisablePop();
        if (hoverRoutine != null)
            StopCoroutine(hoverRoutine);
    }

    void UpdatePrice()
    {

        // Popup anchors: the upgrade's own position, plus points offset units above and below it.
        Vector2 upgradePos = new Vector2(transform.position.x, 
                                    transform.position.y);
        Vector2 bottomPos = new Vector2(transform.position.x, 
                                    transform.position.y - offset);

        Vector2 topPos = new Vector2(transform.position.x, 
                                    transform.position.y + offset);


        if (buttonPrice.UpgradeLocked())
        {
            // The last entry matching lockType wins. If none matches, a fresh LockType with
            // default fields is passed.
            LockType lockType = new LockType();
            foreach(LockType l in lockTypes)
            {
                if (l.lockType == this.lockType)
                    lockType = l;
            }
            PopUpDisplay.instance.UpdateLocked(lockType.textAttached, buttonPrice.upgradesBought, buttonPrice.maxUpgrade,
                                                upgradePos, topPos, bottomPos);

        }
        else
        {
            PopUpDisplay.instance.UpdatePopUp(description, buttonPrice.upgradesBought, buttonPrice.maxUpgrade,
                                                buttonPrice.price, upgradePos, topPos, bottomPos);

            // Only the unlocked case sets activePop.
            activePop.Value = true;
        }
    }

    public void UpdateArrowNumbers(float number1, float number2)
    {
        this.number1 = number1;
        this.number2 = number2;
    }

    public void UpdatePopUp()
    {
        PopUpDisplay.instance.UpdateUpgradeNumber(buttonPrice.upgradesBought, buttonPrice.maxUpgrade, buttonPrice.price);
    }
    IEnumerator Hover()
    {
        yield return new WaitForSeconds(popUpTimer);

        UpdatePrice();
    }

    private void OnDestroy()
    {
        if (hoverRoutine == null)
            return;
        StopCoroutine(hoverRoutine);
    }

    public void ChangeFont()
    {
    }
}
