using TMPro;
using UnityEngine;

public static class LocalisationFunctionality
{
    // static class to allow other localisation scripts to work

    // if text needs to be added with spaces with text along with language we can just run a a quick if statement to add a space when needed
    public static void AssignStringToTextChangeSpaces(string[] strings, CurrentLanguage.Languages language, TextMeshProUGUI textBox)
    {
        string tempText = "";
        // Japanese and both Chinese scripts join with no spaces. Other languages get a space after
        // every string, including the last: {"a","b"} gives "a b ". An empty array gives empty
        // text.
        bool space = language != CurrentLanguage.Languages.Japanese && language != CurrentLanguage.Languages.SimplifiedChinese && language != CurrentLanguage.Languages.TraditionalChinese;
        foreach(string s in strings)
        {
            if(space)
            {
                tempText = tempText + s + " ";
            }
            else
            {
                tempText = tempText + s;
            }
        }
        textBox.text = tempText;
    }

    // if text needs to be added without spaces we can just run a a quick if statement to add no space when needed
    public static bool IsThereSpaces(CurrentLanguage.Languages language)
    {
        // Same language rule as above; keep both lists in step.
        return language != CurrentLanguage.Languages.Japanese && language != CurrentLanguage.Languages.SimplifiedChinese && language != CurrentLanguage.Languages.TraditionalChinese;
    }
}
