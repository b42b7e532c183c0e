/*
 * Attached to a purchasable upgrade: when bought it unlocks each listed item and, if crafter data
 * is set, turns on batching. It also writes the upgrade's description as the unlock text followed
 * by the localized names in things, rebuilding it at Awake and on every language change.
 */
using UnityEngine;

public class UnlockThings : MonoBehaviour
{
    [SerializeField] private UpgradePrice upgradePrice;
    [SerializeField] private UnlockedClass[] unlockClasses;
    [SerializeField] private LocalString[] things;
    [SerializeField] private CrafterData craftData;
    [SerializeField] private CurrentLanguage currentLanguage;
    [SerializeField] private LocalString unlock;

    private void Awake()
    {
        // Overrides the inspector reference, so UpgradePrice must sit on the same GameObject.
        upgradePrice = GetComponent<UpgradePrice>();
        SetDescription(currentLanguage.language);
        currentLanguage.LanguageChanged += SetDescription;
    }

    public void WhenBought()
    {
        if (unlockClasses.Length != 0)
        {
            foreach (UnlockedClass unlockClass in unlockClasses)
            {
                unlockClass.UnlockItem();
            }
        }
        if (craftData != null)
        {
            craftData.unlockedBatching = true;
        }
    }

    private void OnDestroy()
    {
        currentLanguage.LanguageChanged -= SetDescription;
    }

    /// <summary>
    /// Space-separated languages put a space before every name, while Japanese and both Chinese
    /// scripts join the names directly. With unlock "Unlock:" and things "Iron" and "Drill", the
    /// result is "Unlock: Iron Drill".
    /// </summary>
    private void SetDescription(CurrentLanguage.Languages language)
    {
        bool spaces = IsSpaces(language);

        string theString = "";
        foreach (LocalString local in things)
        {
            if (spaces)
            {
                theString = theString + " " + local.GetText(language);
            }
            else
            {
                theString += local.GetText(language);
            }

        }

        upgradePrice.description = unlock.GetText(language) + theString;
    }


    private bool IsSpaces(CurrentLanguage.Languages language)
    {
        switch (language)
        {
            case CurrentLanguage.Languages.Japanese:
                return false;
            case CurrentLanguage.Languages.SimplifiedChinese:
                return false;
            case CurrentLanguage.Languages.TraditionalChinese:
                return false;
            default: return true;
                
        }
    }   
}
