/*
 * Picks an upgrade button's sprite each frame from the linked ButtonPrice state, and shows or
 * hides the upgrade icon and plus marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeColour : MonoBehaviour
{
    [SerializeField] private ButtonPrice buttonPrice;

    [SerializeField] private Image image;

    [SerializeField] private GameObject upgradeImage;

    [SerializeField] private GameObject plus;

    [SerializeField] private Sprite cannotAfford;
    [SerializeField] private Sprite canAfford;
    [SerializeField] private Sprite complete;

    [SerializeField] Sprite lockedSprite;

    [SerializeField] FloatHolder[] list;

    private void OnEnable()
    {
        // Sets the complete sprite on enable so a maxed button looks right before the first
        // Update.
        if (buttonPrice.IsMaxxed())
        {
            image.sprite = complete;
        }
    }

    void Update()
    {
        // The order sets priority: locked first, then affordable and not maxed, then maxed,
        // otherwise cannot afford.
        if (buttonPrice.UpgradeLocked())
        {
            image.sprite = lockedSprite;
            upgradeImage.SetActive(false);
            plus.SetActive(false);
            return;
        }

        upgradeImage.SetActive(true);

        // CanAfford is asked about the price at the current purchase count.
        if (buttonPrice.price.CanAfford(buttonPrice.upgradesBought) && !buttonPrice.IsMaxxed())
        {
            image.sprite = canAfford;
            plus.SetActive(true);
            return;
        }
        else if (buttonPrice.IsMaxxed())
        {
            image.sprite = complete;
            plus.SetActive(false);
            return;
        }

        image.sprite = cannotAfford;
        plus.SetActive(false);
    }
}
