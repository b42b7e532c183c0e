/*
 * Serializable pair of a language and its text, matched by exact language.
 */
using UnityEngine;
[System.Serializable]
public class NormalString
{
    public CurrentLanguage.Languages language;
    public string text;
    public bool CheckLanguage(CurrentLanguage.Languages language)
    {
        if(this.language != language)
        {
            return false;
        }
        return true;
    }

}
