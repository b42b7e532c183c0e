using TMPro;

public static class Localization
{
    // writes the string in the current language into the text box, with that language's font
    public static void AssignStringFont(CurrentLanguage lang, LocalString localString, TextMeshProUGUI textBox)
    {
        textBox.font = lang.GetFont(lang.language);
        textBox.text = localString.GetText(lang.language);
    }
}
