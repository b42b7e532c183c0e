/*
 * Stores one text per language and looks texts up or replaces them by language.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "LocalString", menuName = "Scriptable Objects/LocalString")]
public class LocalString : ScriptableObject
{
    public NormalString[] strings;
    public string GetText(CurrentLanguage.Languages local)
    {
        foreach(NormalString newString in strings)
        {
            if(newString.CheckLanguage(local))
            {
                return newString.text;
            }
        }
        // Reached only when no entry matches; callers then receive null after the log.
        Debug.Log("error string missing for " + this.name);
        return null;
    }
    public void SetText(CurrentLanguage.Languages local, string newText)
    {
        foreach(NormalString newString in strings ?? new NormalString[0])
        {
            if(newString.CheckLanguage(local))
            {
                newString.text = newText;
                return;
            }
        }
        // With no entry for that language, the array grows by one, from zero when strings is null,
        // and the new entry goes last.
        System.Array.Resize(ref strings, (strings?.Length ?? 0) + 1);
        strings[strings.Length - 1] = new NormalString { language = local, text = newText };
    }

}
