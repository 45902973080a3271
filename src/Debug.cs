using UnityEngine;

// Customize global class instead of wrapping it, so will work without changing the existing scripts.
public static class Debug
{
    /// <summary>
    /// Looked up once when the class is first used; if no DebugFile exists then, every call does
    /// nothing.
    /// </summary>
    static DebugFile _debugFile = GameObject.FindObjectOfType<DebugFile>();

    // Logs message to the debug file.
    public static void Log(object message)
    {
        // Messages are dropped outside play mode.
        if (_debugFile != null && Application.isPlaying == true)
        {
            _debugFile.Log(message, DebugFile.LogType.Log);
        }
    }

    // Logs message to the debug file.
    public static void Log(object message, Object context)
    {
        // The context object is not passed on to the file.
        if (_debugFile != null && Application.isPlaying == true)
        {
            _debugFile.Log(message, DebugFile.LogType.Log);
        }
    }

    // Logs a warning message to the debug file.
    public static void LogWarning(object message)
    {
        if (_debugFile != null && Application.isPlaying == true)
        {
            _debugFile.Log(message, DebugFile.LogType.LogWarning);
        }
    }

    // Logs a warning message to the debug file.
    public static void LogWarning(object message, Object context)
    {
        if (_debugFile != null && Application.isPlaying == true)
        {
            _debugFile.Log(message, DebugFile.LogType.LogWarning);
        }
    }

    // Logs an error message to the debug file.
    public static void LogError(object message)
    {
        if (_debugFile != null && Application.isPlaying == true)
        {
            _debugFile.Log(message, DebugFile.LogType.LogError);
        }
    }

    // Logs an error message to the debug file.
    public static void LogError(object message, Object context)
    {
        if (_debugFile != null && Application.isPlaying == true)
        {
            _debugFile.Log(message, DebugFile.LogType.LogError);
        }
    }
}
