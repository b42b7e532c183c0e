/*
 * Keeps the UpgradePrice description on this object set to one localized string. It sets the text
 * in Awake, updates it on each language change, and unsubscribes when the object is destroyed.
 */
using UnityEngine;

public class EndUpgrade : MonoBehaviour
{
    [SerializeField] LocalString description;
    [SerializeField] CurrentLanguage language;

    UpgradePrice upgradePrice;

    private void Awake()
    {
        upgradePrice = GetComponent<UpgradePrice>();
        upgradePrice.description = description.GetText(language.language);
        language.LanguageChanged += SetDescription;
    }

    public void SetDescription(CurrentLanguage.Languages language)
    {
        upgradePrice.description = description.GetText(language);
    }

    private void OnDestroy()
    {
        language.LanguageChanged -= SetDescription;
    }
}
