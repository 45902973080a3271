using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Loads the save on launch and writes it with a hash of what was written, so a save edited outside
/// the game no longer matches its hash and is flagged as hacked.
/// </summary>
[DisallowMultipleComponent]
public class SaveGameController : MonoBehaviour
{
    #region Singleton
    public static SaveGameController Instance;
    #endregion

    #region Variables
    public SaveGameData SaveGameData { get; private set; }

    /// <summary>
    /// True when the saved data no longer matches its hash. While hacked nothing is written, so the
    /// edited file stays flagged until the player restores it.
    /// </summary>
    public bool Hacked { get; private set; }

    private string SaveFilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "SaveGameData.json"); }
    }

    private string HashFilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "SaveGameData.hash"); }
    }
    #endregion

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != Instance)
        {
            Destroy(gameObject);

            return;
        }

        LoadGame();
    }

    private void LoadGame()
    {
        if (!File.Exists(SaveFilePath))
        {
            SaveGameData = new SaveGameData();
            Hacked = false;

            return;
        }

        string json = File.ReadAllText(SaveFilePath);
        Hacked = !File.Exists(HashFilePath) || File.ReadAllText(HashFilePath) != Hash(json);
        SaveGameData = JsonUtility.FromJson<SaveGameData>(json);
    }

    public void SaveGame()
    {
        if (Hacked)
        {
            return;
        }

        string json = JsonUtility.ToJson(SaveGameData);
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(SaveFilePath, json);
        File.WriteAllText(HashFilePath, Hash(json));
    }

    private static string Hash(string text)
    {
        return System.Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text)));
    }
}
