/*
 * Joins the localized text of several LocalString entries into one TextMeshPro box, with single
 * spaces between them, and sets the box font for the language. OnEnable fills the box for the
 * current language, Start subscribes ChangeLanguage to LanguageChanged for later switches, and
 * OnDestroy unsubscribes. Spaces are used for every language.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// Use this for when multiple things are written one after another
/// </summary>
public class MultipleRuntimeLanguage : MonoBehaviour
{
    [SerializeField] //current language
    private CurrentLanguage language;
    [SerializeField] //the words
    private LocalString[] words;
    [SerializeField] //the textbox
    private TextMeshProUGUI textBox;
    private void Start()
    {
        language.LanguageChanged += ChangeLanguage;
        textBox.font = language.GetFont(language.language);
    }

    private void Assign(CurrentLanguage.Languages language)
    {
        textBox.text = "";
        // Guards against a leading space: "A", "B", "C" become "A B C". With an empty words array
        // the box ends up empty.
        bool firstWritten = false;
        foreach (LocalString localString in words)
        {
            if (!firstWritten)
            {
                textBox.text = textBox.text + localString.GetText(language);
                firstWritten = true;
            }
            else
            {
                textBox.text = textBox.text + " " + localString.GetText(language);
            }
        }
    }
    
    private void OnEnable()
    {
        textBox.font = language.GetFont(language.language);
        Assign(language.language);
    }

    public void ChangeLanguage(CurrentLanguage.Languages language)
    {
        // this.language is the CurrentLanguage field, while the parameter is the new language
        // passed in by the event, so the font and text follow the argument.
        textBox.font = this.language.GetFont(language);
        Assign(language);
    }

    private void OnDestroy()
    {
        language.LanguageChanged -= ChangeLanguage;
    }

    
}
