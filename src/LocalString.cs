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
        Debug.Log("error string missing for " + this.name);
        return null;
    }
    public void SetText(CurrentLanguage.Languages local, string newText)
    {
        strings = new NormalString[1];
        strings[0] = new NormalString();
        strings[0].language = local;
        strings[0].text = newText;
        foreach(NormalString newString in strings)
        {
            if(newString.CheckLanguage(local))
            {
                newString.text = newText;
                return;
            }
        }
    }

}
