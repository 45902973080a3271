// Stand-in for Unity's platform, device and asset classes (UnityEngine): time, input, application,
// camera, screen, system info, audio, 2D colliders, sprites and JsonUtility. Headless; what a device
// would do (vibrate, open a URL, play a sound, quit) is reported to the host through Engine.
// Not Unity's code.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => Engine.DeltaTime;
        public static float unscaledDeltaTime => Engine.UnscaledDeltaTime;
        public static float time => (float)Engine.GameTime;
        public static float realtimeSinceStartup => (float)Engine.RealTime;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; }
        public static int touchCount => Engine._touches.Count;
        public static Touch GetTouch(int index) => Engine._touches[index];
        public static bool GetKeyDown(KeyCode key) => Engine._keys.Contains(key);
    }

    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public static class Application
    {
        /// <summary>LinuxPlayer unless the host sets another.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isPlaying => true;
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>A folder the host sets.</summary>
        public static string persistentDataPath { get; set; } = ".";

        public static void Quit() => Engine.QuitRequested = true;

        public static void OpenURL(string url) => Engine.OpenedUrls.Add(url);
    }

    public static class Handheld
    {
        public static void Vibrate() => Engine.Vibrations++;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
    }

    /// <summary>The phone's screen: 1080 by 1920 pixels.</summary>
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static float dpi => 0f;
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
    }

    public static class SystemInfo
    {
        public static string operatingSystem => RuntimeInformation.OSDescription;
        public static string processorType => RuntimeInformation.ProcessArchitecture.ToString();
        public static int processorCount => Environment.ProcessorCount;
        public static string graphicsDeviceName => "Null Device";
        public static string graphicsDeviceVersion => "NULL 1.0";
        public static Rendering.GraphicsDeviceType graphicsDeviceType => Rendering.GraphicsDeviceType.Null;
        public static int graphicsShaderLevel => 0;
        public static int graphicsMemorySize => 0;
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / 1048576);
        public static string deviceModel => Environment.MachineName;
    }

    /// <summary>An orthographic camera of size 5 over the screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main =>
            Engine.SceneObjects().Where(go => go.activeInHierarchy && go.CompareTag("MainCamera")).SelectMany(go => go.Components<Camera>()).FirstOrDefault(c => c.enabled);

        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));

        /// <summary>
        /// Unlike Unity, this always maps as an orthographic view centred on the transform's
        /// position and ignores the camera's rotation; Unity projects through the camera's full
        /// transform and uses a perspective mapping when the camera is not orthographic.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfWidth = orthographicSize * pixelWidth / pixelHeight;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x * 2f - 1f) * halfWidth, centre.y + (position.y * 2f - 1f) * orthographicSize, centre.z + position.z);
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class Collider2D : Behaviour
    {
    }

    /// <summary>Overlaps another when their centres are no further apart than their radii together.</summary>
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    /// <summary>A blank placeholder picture with a name.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>A silent placeholder clip with a name and a length.</summary>
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public enum AudioRolloffMode
    {
        Logarithmic,
        Linear
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    /// <summary>Playing is reported to the host and keeps isPlaying true for the clip's length.</summary>
    public class AudioSource : Behaviour
    {
        private double _playingUntil;

        public AudioClip clip;
        public bool loop;
        public bool ignoreListenerVolume;
        public bool playOnAwake = true;
        public float volume = 1f;
        public AudioRolloffMode rolloffMode;

        public bool isPlaying => Engine.RealTime < _playingUntil;

        public void Play()
        {
            if (clip != null)
            {
                Engine.Sounds.Add(clip.name);
                _playingUntil = loop ? double.MaxValue : Engine.RealTime + clip.length;
            }
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null)
            {
                Engine.Sounds.Add(oneShot.name);
                _playingUntil = Math.Max(_playingUntil, Engine.RealTime + oneShot.length);
            }
        }
    }

    /// <summary>Public fields to and from JSON, through System.Text.Json.</summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// Unlike Unity's JsonUtility, which writes only serializable fields, System.Text.Json here
        /// also writes public properties.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), _options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, _options);
    }
}

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType
    {
        Null = 4
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        /// <summary>
        /// Gives the working set of the whole process, whereas Unity reports only the memory
        /// reserved by its own allocators.
        /// </summary>
        public static long GetTotalReservedMemoryLong() => Environment.WorkingSet;

        public static long GetTotalAllocatedMemoryLong() => GC.GetTotalMemory(false);
    }
}
