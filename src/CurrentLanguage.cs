/*
 * Holds the selected language and the per-language fonts, tells listeners when the language
 * changes, and writes localized text into TextMeshPro boxes using that language and its font.
 */
using UnityEngine;
using TMPro;
using System;

[CreateAssetMenu(fileName = "CurrentLanguage", menuName = "Scriptable Objects/CurrentLanguage")]
public class CurrentLanguage : ScriptableObject
{
    public enum Languages
    {
        English,
        Spanish,
        Korean,
        Russian,
        Polish,
        French,
        German,
        Japanese,
        Portuguese,
        SimplifiedChinese,
        TraditionalChinese
        
    }

    public TMP_FontAsset[] fonts;
    
    public Languages language;

    public event Action<Languages> LanguageChanged;
    /// <summary>
    /// fonts is indexed by the enum's ordinal, so it must list one font per language in enum order:
    /// English reads fonts[0], TraditionalChinese fonts[10].
    /// </summary>
    public TMP_FontAsset GetFont(Languages language)
    {
        return fonts[(int)language];
    }

    public void SelectLanguage(Languages language)
    {
        this.language = language;
        LanguageChanged?.Invoke(language);
    }

    public void AssignString(LocalString[] localString, TextMeshProUGUI textBox)
    {
        textBox.text = "";
        bool firstWritten = false;
        foreach(LocalString newString in localString)
        {
            if(!firstWritten)
            {
                textBox.text +=newString.GetText(language);
                firstWritten = true;
                continue;
            }
            // Pieces after the first get a leading space, except in Chinese and Japanese, which
            // run them together: English "Hello","world" gives "Hello world". A missing
            // translation comes back null, which concatenates as nothing.
            if(language != Languages.SimplifiedChinese && language != Languages.TraditionalChinese && language != Languages.Japanese)
            {
                textBox.text += " " + newString.GetText(language);
            }
            else
            {
                textBox.text += newString.GetText(language);
            }
        }
        textBox.font = GetFont(language);
    }
}
