/*
 * Builds an on-screen stats overlay. Awake creates a separate UI object with a button and
 * TextMeshPro text and hands it to DebugController.SetAnchorPosition for placement. Update counts
 * frames and, once per _updateInterval seconds of real time, rebuilds one rich-text string. That
 * string holds the frame rate, its running average, memory, and the device details switched on by
 * the inspector flags. Clicking the overlay flips _anchor between top-left and top-right, and
 * Update re-applies the anchor whenever it differs from _previousAnchor.
 */
using System.Text;
using UnityEngine;
using UnityEngine.Profiling;
using TMPro;
using UnityEngine.UI;

[DisallowMultipleComponent]
[RequireComponent(typeof(DebugController))]
public class DebugFPS : MonoBehaviour
{
    [SerializeField] private DebugController.AnchorType _anchor;
    /// <summary>
    /// Seconds of real time between text refreshes; the frame rate shown is averaged over that
    /// window.
    /// </summary>
    [SerializeField] private float _updateInterval = 1f;
    [SerializeField] private TMP_FontAsset _fontAsset;
   
    private DebugController.AnchorType _previousAnchor;
    /// <summary>
    /// Real time of the last refresh; because it starts at 0, the first window runs from
    /// application start.
    /// </summary>
    private float _lastInterval;
    private int _frames;
    /// <summary>
    /// TextMeshPro hex color tags; each one stays in effect until the next color tag replaces it.
    /// </summary>
    private string _goodColor = "<#5BF96FFF>";
    private string _warningColor = "<#ECE058FF>";
    private string _errorColor = "<#F95B5BFF>";
    private string _deviceColor = "<#C3C3C3FF>";
    private string _fpsColor;
    private string _fpsAvgColor;
    private string _memColor;
    /// <summary>
    /// Sum of every window's frame rate and the count of windows summed, giving a running mean
    /// since the component started.
    /// </summary>
    private float _framesAvg;
    private float _framesAvgTick;
    
    [SerializeField] private bool _editor;
    [SerializeField] private bool _platform;
    [SerializeField] private bool _cpuModel;
    [SerializeField] private bool _gpuModel;
    [SerializeField] private bool _gpuApi;
    [SerializeField] private bool _gpuSpec;
    [SerializeField] private bool _ramSize;
    [SerializeField] private bool _screenData;
    [SerializeField] private bool _deviceModel;
    [SerializeField] private int _primaryFontSize = 4;
    [SerializeField] private int _secondaryFontSize = 4;
    [SerializeField] private bool _fpsData = true;
    [SerializeField] private bool _memory = true;
    
    private RectTransform _rectTransform;
    private Button _button;
    private TextMeshProUGUI _text;
    private StringBuilder _stringBuilder;
    private DebugController _debugController;

    private void Awake()
    {
        // A component disabled at load skips setup and leaves _stringBuilder null, which Update
        // checks so that it stays inert.
        if (!enabled)
        {
            return;
        }

        _stringBuilder = new StringBuilder();
        _debugController = FindObjectOfType<DebugController>();
        
        GameObject debugGameObject = new GameObject("Debug FPS");
        _rectTransform = debugGameObject.AddComponent<RectTransform>();
        _button = debugGameObject.AddComponent<Button>();
        // A click only changes _anchor; the overlay itself moves in the next Update.
        _button.onClick.AddListener(ChangeAnchorPosition);
        _text = debugGameObject.AddComponent<TextMeshProUGUI>();
        
        if (_fontAsset != null)
        {
            _text.font = _fontAsset;
        }

        _text.enableWordWrapping = false;
        _text.fontSize = _primaryFontSize;
        _text.isOverlay = true;

        _debugController.SetAnchorPosition(_anchor, _rectTransform, _text);
        // Placed first among its siblings, so in uGUI draw order any later sibling renders above
        // it.
        _rectTransform.SetAsFirstSibling();
        _previousAnchor = _anchor;
    }

    private void Start()
    {
    }

    private void Update()
    {
        if (_stringBuilder == null)
        {
            return;
        }

        if (_anchor != _previousAnchor)
        {
            _debugController.SetAnchorPosition(_anchor, _rectTransform, _text);
            _rectTransform.SetAsFirstSibling();
            _previousAnchor = _anchor;
        }

        // Re-applied each frame so that inspector edits to _primaryFontSize take effect while
        // running; the cast compares only the integer part.
        if ((int)_text.fontSize != _primaryFontSize)
        {
            _text.fontSize = _primaryFontSize;
        }
        
        _frames++;

        float time = Time.realtimeSinceStartup;
        
        // Example: 60 frames over 1.01 s since the last refresh give fps 59.41 and ms 16.83.
        // Mathf.Max keeps ms finite if fps is 0.
        if (time > _lastInterval + _updateInterval)
        {
            float fps = _frames / (time - _lastInterval);
            float ms = 1000.0f / Mathf.Max(fps, 0.00001f);
            _framesAvgTick++;
            _framesAvg += fps;
            // The mean is truncated to an int before its ms is derived: windows of 60 and 31 fps
            // sum to 91 over 2 ticks, giving 45 and 1000/45 = 22.22 ms.
            int framesAvg = (int)(_framesAvg / _framesAvgTick);
            float msAvg = 1000.0f / Mathf.Max(framesAvg, 0.00001f);
            string framesAvgString = framesAvg.ToString();
            // The format '#.##' rounds to at most two decimals and drops trailing zeros, so 22.222
            // prints as 22.22 and 20 prints as 20.
            string msAvgString = msAvg.ToString("#.##");

            // Below 10 fps is error, 10 up to 30 is warning, and 30 or more is good; the average
            // uses the same bands.
            if (fps < 10)
            {
                _fpsColor = _errorColor;
            }
            else
            {
                if (fps < 30)
                {
                    _fpsColor = _warningColor;
                }
                else
                {
                    _fpsColor = _goodColor;
                }
            }
        
            if (framesAvg < 10)
            {
                _fpsAvgColor = _errorColor;
            }
            else
            {
                if (framesAvg < 30)
                {
                    _fpsAvgColor = _warningColor;
                }
                else
                {
                    _fpsAvgColor = _goodColor;
                }
            }
            
            // Setting Length to 0 clears the builder, so one instance is reused for every refresh.
            _stringBuilder.Length = 0;
            
            // Without a custom font, the whole text is wrapped in bold, and the tag is closed at
            // the end.
            if (_fontAsset == null)
            {
                _stringBuilder.Append("<b>");
            }

            if (_fpsData)
            {
                _stringBuilder.Append(_fpsColor)
                        .Append("FPS: ")
                        .Append(fps.ToString("#"))
                        .Append(" [")
                        .Append(ms.ToString("#.##"))
                        .Append(" MS]\n");
                _stringBuilder.Append(_fpsAvgColor)
                        .Append("AVG: ")
                        .Append(framesAvgString)
                        .Append(" [")
                        .Append(msAvgString)
                        .Append(" MS]\n");
            }

            if (_memory)
            {
                // Byte counts divided by 1048576 give megabytes.
                float memTotal = Profiler.GetTotalReservedMemoryLong() / 1048576.0f;
                string memTotalString = memTotal.ToString("#.##");
                float memAlloc = Profiler.GetTotalAllocatedMemoryLong() / 1048576.0f;
                string memAllocString = memAlloc.ToString("#.##");
            
                // Memory color bands run the other way and are based on reserved memory only:
                // under 25 MB is good, under 50 is warning, and anything else is error. The
                // allocated line shares the same color.
                if (memTotal < 25)
                {
                    _memColor = _goodColor;
                }
                else
                {
                    if (memTotal < 50)
                    {
                        _memColor = _warningColor;
                    }
                    else
                    {
                        _memColor = _errorColor;
                    }
                }

                _stringBuilder.Append(_memColor)
                        .Append("MEM TOTAL: ")
                        .Append(memTotalString)
                        .Append(" MB\n");
                _stringBuilder.Append(_memColor)
                        .Append("MEM ALLOC: ")
                        .Append(memAllocString)
                        .Append(" MB\n");
            }

            _stringBuilder.Append(_deviceColor);
            // Everything after this point, meaning the device lines, takes the device color and
            // the secondary font size.
            _stringBuilder.Append("<size=").Append(_secondaryFontSize).Append(">");

            if (_platform)
            {
                _stringBuilder.Append("OS: ")
                        .Append(SystemInfo.operatingSystem)
                        .Append(" [")
                        .Append(Application.platform)
                        .Append("]\n");
            }
            
            if (_cpuModel)
            {
                _stringBuilder.Append("CPU: ")
                        .Append(SystemInfo.processorType)
                        .Append(" [")
                        .Append(SystemInfo.processorCount)
                        .Append(" cores]\n");
            }
            
            if (_gpuModel)
            {
                _stringBuilder.Append("GPU: ")
                        .Append(SystemInfo.graphicsDeviceName)
                        .Append("\n");
            }
            
            if (_gpuApi)
            {
                _stringBuilder.Append("GPU: ")
                        .Append(SystemInfo.graphicsDeviceVersion)
                        .Append(" [")
                        .Append(SystemInfo.graphicsDeviceType)
                        .Append("]\n");
            }
            
            if (_gpuSpec)
            {
                _stringBuilder.Append("GPU: SM: ");
                int graphicsShaderLevel = SystemInfo.graphicsShaderLevel;

                // Shader level is shown as major.minor from its two digits, so 45 prints 4.5;
                // values outside 10 to 99 print N/A.
                if (graphicsShaderLevel >= 10 && graphicsShaderLevel <= 99)
                {
                    _stringBuilder.Append(graphicsShaderLevel / 10).Append('.')
                            .Append(graphicsShaderLevel % 10);
                }
                else
                {
                    _stringBuilder.Append("N/A");
                }

                _stringBuilder.Append(", VRAM: ");
                int graphicsMemorySize = SystemInfo.graphicsMemorySize;

                // Non-positive VRAM prints N/A, while the RAM line below is left out entirely when
                // its size is not positive.
                if (graphicsMemorySize > 0)
                {
                    _stringBuilder.Append(graphicsMemorySize)
                            .Append(" MB\n");
                }
                else
                {
                    _stringBuilder.Append("N/A\n");
                }
            }
            
            if (_ramSize)
            {
                int systemMemorySize = SystemInfo.systemMemorySize;
            
                if (systemMemorySize > 0)
                {
                    _stringBuilder.Append("RAM: ").Append(systemMemorySize).Append(" MB\n");
                }
            }
            
            if (_screenData)
            {
                var resolution = Screen.currentResolution;
                _stringBuilder.Append("SCR: ")
                        .Append(resolution.width)
                        .Append("x")
                        .Append(resolution.height)
                        .Append("@")
                        .Append(resolution.refreshRate)
                        .Append("Hz [window size: ")
                        .Append(Screen.width)
                        .Append("x")
                        .Append(Screen.height);
                float dpi = Screen.dpi;

                // DPI is appended only when positive; otherwise the bracket is closed without it.
                if (dpi > 0)
                {
                    _stringBuilder.Append(", DPI: ").Append(dpi).Append("]\n");
                }
                else
                {
                    _stringBuilder.Append("]\n");
                }
            }
            
            if (_deviceModel)
            {
                _stringBuilder.Append("Model: ").Append(SystemInfo.deviceModel).Append("\n");
            }
            
            if (_fontAsset == null)
            {
                _stringBuilder.Append("</b>");
            }
            
            _text.text = _stringBuilder.ToString();

            // Resetting the counter and the window start after each refresh makes the next fps
            // cover only the new window.
            _frames = 0;
            _lastInterval = time;
        }
    }
    
    /// <summary>
    /// Only TopLeft and TopRight swap with each other; any other anchor is left as is, so a click
    /// then does nothing.
    /// </summary>
    private void ChangeAnchorPosition()
    {
        if (_anchor == DebugController.AnchorType.TopLeft)
        {
            _anchor = DebugController.AnchorType.TopRight;
        }
        else if (_anchor == DebugController.AnchorType.TopRight)
        {
            _anchor = DebugController.AnchorType.TopLeft;
        }
    }
}
