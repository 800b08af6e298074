using UnityEngine;
using System.IO;

/// <summary>
/// Keeps the save file in persistentDataPath.
/// </summary>
public static class SaveLoad
{
    public static SaveFile mySaveFile;

    static string SavePath()
    {
        return Path.Combine(Application.persistentDataPath, "save.json");
    }

    public static void Save()
    {
        File.WriteAllText(SavePath(), JsonUtility.ToJson(mySaveFile));
    }

    public static void Load()
    {
        // Without a save, a fresh one is made and written.
        if (File.Exists(SavePath()))
        {
            mySaveFile = JsonUtility.FromJson<SaveFile>(File.ReadAllText(SavePath()));
        }
        else
        {
            CreateNewSaveFile();
        }
    }

    public static void CreateNewSaveFile()
    {
        mySaveFile = new SaveFile();
        Save();
    }
}
