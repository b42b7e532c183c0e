/*
 * Keeps one text box showing a localized string in the current language's font. It refreshes on
 * enable, on start and on every language change until the object is destroyed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RunTimeLanguage : MonoBehaviour
{
    [SerializeField] CurrentLanguage language;
    [SerializeField] LocalString localString;
    [SerializeField] TextMeshProUGUI textBox;
    private void Start()
    {
        // The handler stays attached while the object is disabled, and OnEnable also refreshes the
        // text each time the object becomes active.
        language.LanguageChanged += ChangeLanguage;
        textBox.font = language.GetFont(language.language);
        textBox.text = localString.GetText(language.language);
    }
    private void OnEnable()
    {
        textBox.font = language.GetFont(language.language);
        textBox.text = localString.GetText(language.language);
    }
    public void ChangeLanguage(CurrentLanguage.Languages language)
    {
        textBox.font = this.language.GetFont(language);
        textBox.text = localString.GetText(language);
    }

    private void OnDestroy()
    {
        language.LanguageChanged -= ChangeLanguage;
    }
}
