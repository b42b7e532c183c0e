/*
 * Reads, writes and deletes a single JSON save file in Unity's persistent data folder. CreateSave
 * overwrites the file with a SaveData built from the manager, and LoadSave returns null when the
 * file is missing.
 */
using UnityEngine;
using System.IO;
using UnityEngine.Scripting;


public static class SaveSystem
{
    public static void CreateSave(SaveManager saveManager)
    {
        string path = Application.persistentDataPath + "/newSave.json";
        SaveData data = new SaveData(saveManager);

        string json = JsonUtility.ToJson(data);

        Debug.Log(json);

        File.WriteAllText(path, json);
    }
    public static SaveData LoadSave()
    {
        string path = Application.persistentDataPath + "/newSave.json";

        // SaveManager treats the null return below as the signal to start a new game.
        if(File.Exists(path))
        {
            string json = File.ReadAllText(path);

            return JsonUtility.FromJson<SaveData>(json);
        }
        else
        {
            Debug.Log("Did not find a save file at " + path);
            return null;
        }
    }
    public static void DeleteSave()
    {
        string path = Application.persistentDataPath + "/newSave.json";

        if(File.Exists(path))
        {
            File.Delete(path);
            Debug.Log("reset save");
        }
        else
        {
            Debug.Log("no save to reset");
        }
    }
}
