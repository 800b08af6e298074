using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Sends a copy of the save file to the backup server.
/// </summary>
public class OnlineBackup : MonoBehaviour
{
    public static OnlineBackup instance;

    public string serverUrl;

    private void Awake()
    {
        instance = this;
    }

    public void SaveBackupToServer()
    {
        UnityWebRequest www = UnityWebRequest.Put(serverUrl, JsonUtility.ToJson(SaveLoad.mySaveFile));
        www.SendWebRequest();
    }
}
