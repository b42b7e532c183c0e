using UnityEngine;

/// <summary>
/// Use this for unlocking things in the shop
/// For weapons, items, etc
/// Not for current weapon
/// </summary>
public class UnlockSomething : MonoBehaviour
{
    [SerializeField] //thing that stores unlocked weapons
    private UnlockedClass unlockedClass;
    [SerializeField] //whether to show the description
    public bool descriptionShow;
    [SerializeField] //unlock text
    private LocalString unlock;
    [SerializeField] //things to translate
    private LocalString[] things;
    [SerializeField] //current language
    private CurrentLanguage currentLanguage;
    [SerializeField]
    private LocalString localString;

    private UpgradePrice upgradePrice;
    /// <summary>
    /// assigns values of languages and if needs descriptionShown
    /// </summary>
    private void Awake()
    {
        // When off, there is no UpgradePrice lookup and no subscription. OnDestroy checks the same
        // flag, so it must not change after Awake.
        if (!descriptionShow)
        {
            return;
        }
        upgradePrice = GetComponent<UpgradePrice>();
        SetDescription(currentLanguage.language);
        currentLanguage.LanguageChanged += SetDescription;
    }

    /// <summary>
    /// DO NOT USE
    /// </summary>
    public void WhenBought()
    {
        // Buying an item that is already unlocked does not call UnlockItem again.
        if (unlockedClass.unlocked)
        {
            return;
        }
        unlockedClass.UnlockItem();
    }

    private void OnDestroy()
    {
        // Unsubscribes only when Awake subscribed.
        if (descriptionShow)
        {
            currentLanguage.LanguageChanged -= SetDescription;
        }
    }

    /// <summary>
    /// forms description the given language of the function
    /// </summary>
    /// <param name="language"></param>
    private void SetDescription(CurrentLanguage.Languages language)
    {
        bool hasSpaces = IsSpaces(language);
        string hold = "";
        // In spaced languages every word gets a leading space, so "Unlock" with "a" and "b" gives
        // "Unlock a b". An empty array leaves just the unlock text.
        foreach (LocalString local in things)
        {
            if (hasSpaces)
            {
                if (local == null)
                {
                    Debug.Log(transform.position);
                }
                hold = hold + " " + local.GetText(language);
            }
            else
            {
                hold += local.GetText(language);
            }
        }
        if (hasSpaces)
        {
            upgradePrice.description = unlock.GetText(language) + hold;
        }
        else
        {
            upgradePrice.description = unlock.GetText(language) + hold;
        }
    }

    //Checks whether the language needs spacing seperator
    private bool IsSpaces(CurrentLanguage.Languages language)
    {
        // Only these three languages are written without separating spaces.
        switch (language)
        {
            case CurrentLanguage.Languages.Japanese:
                return false;
            case CurrentLanguage.Languages.SimplifiedChinese:
                return false;
            case CurrentLanguage.Languages.TraditionalChinese:
                return false;
            default:
                return true;
        }
    }
}
