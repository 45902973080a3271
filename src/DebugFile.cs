using System.IO;
using UnityEngine;

/// <summary>
/// Appends every message the game logs to a debug file, and shows it on the scene's DebugScreen
/// when one is there and enabled.
/// </summary>
[DisallowMultipleComponent]
public class DebugFile : MonoBehaviour
{
    public enum LogType
    {
        Log,
        LogWarning,
        LogError
    }

    private DebugScreen _debugScreen;

    private string DebugFilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "Debug.txt"); }
    }

    private void Awake()
    {
        _debugScreen = FindObjectOfType<DebugScreen>();
    }

    public void Log(object message, LogType logType)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.AppendAllText(DebugFilePath, "[" + logType + "] " + message + "\n");

        if (_debugScreen != null && _debugScreen.enabled)
        {
            if (logType == LogType.Log)
            {
                _debugScreen.Log(message);
            }
            else if (logType == LogType.LogWarning)
            {
                _debugScreen.LogWarning(message);
            }
            else
            {
                _debugScreen.LogError(message);
            }
        }
    }
}
