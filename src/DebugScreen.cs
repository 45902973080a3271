/*
 * Shows recent log messages as an on-screen rolling list. Awake creates a UI object with a button
 * and TextMeshPro text, placed by DebugController.SetAnchorPosition. Each of the four public log
 * calls wraps its message in a color tag, appends it to _textList, and rewrites the whole text
 * from that list. Clicking the text flips the anchor between top-left and top-right, which Update
 * applies on the next frame.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

[DisallowMultipleComponent]
[RequireComponent(typeof(DebugController))]
public class DebugScreen : MonoBehaviour
{
    /// <summary>
    /// The oldest line is dropped once this many are stored, so with 7 the eighth message removes
    /// the first. It must be at least 1, since with 0 the first call removes from an empty list and
    /// throws.
    /// </summary>
    [SerializeField] private int _maxMessages = 7;
    [SerializeField] private DebugController.AnchorType _anchor;
    [SerializeField] private TMP_FontAsset _fontAsset;
    [SerializeField] private int _fontSize = 8;

    private DebugController.AnchorType _previousAnchor;
    private string _normalColor = "<#FFFFFFFF>";
    private string _warningColor = "<#ECE058FF>";
    private string _errorColor = "<#F95B5BFF>";
    private string _exceptionColor = "<#E35BF9FF>";
    private RectTransform _rectTransform;
    private Button _button;
    private TextMeshProUGUI _text;
    /// <summary>
    /// Each entry is a finished rich-text line holding its color tag, closing tag and newline, kept
    /// in arrival order.
    /// </summary>
    private List<string> _textList;
    private DebugController _debugController;

    private void Awake()
    {
        // A component disabled in the scene skips setup, so _textList stays null and any Log call
        // fails.
        if (!enabled)
        {
            return;
        }

        _debugController = FindObjectOfType<DebugController>();
        
        GameObject debugGameObject = new GameObject("Debug Screen");
        _rectTransform = debugGameObject.AddComponent<RectTransform>();
        _button = debugGameObject.AddComponent<Button>();
        _button.onClick.AddListener(ChangeAnchorPosition);
        _text = debugGameObject.AddComponent<TextMeshProUGUI>();
        
        if (_fontAsset != null)
        {
            _text.font = _fontAsset;
        }

        _text.enableWordWrapping = false;
        _text.fontSize = _fontSize;
        _text.isOverlay = true;

        // Unlike DebugFPS, the created object is not moved first among its siblings.
        _debugController.SetAnchorPosition(_anchor, _rectTransform, _text);

        _previousAnchor = _anchor;
        _textList = new List<string>();
    }

    private void Start()
    {
    }
    
    private void Update()
    {
        if (_anchor != _previousAnchor)
        {
            _debugController.SetAnchorPosition(_anchor, _rectTransform, _text);
            
            _previousAnchor = _anchor;
        }
    }

    public void Log(object message)
    {
        // A null message adds nothing between the tags, since string concatenation treats null as
        // empty.
        string msg = _normalColor + message + "</color>\n";

        if (_textList.Count >= _maxMessages)
        {
            _textList.RemoveAt(0);
        }

        _textList.Add(msg);
        // The text is cleared and rebuilt from every stored line, so a dropped line also
        // disappears from the screen.
        _text.text = string.Empty;
        
        for (int i = 0; i < _textList.Count; i++)
        {
            _text.text += _textList[i];
        }
    }
    
    public void LogWarning(object message)
    {
        string msg = _warningColor + message + "</color>\n";

        if (_textList.Count >= _maxMessages)
        {
            _textList.RemoveAt(0);
        }

        _textList.Add(msg);
        _text.text = string.Empty;

        for (int i = 0; i < _textList.Count; i++)
        {
            _text.text += _textList[i];
        }
    }
    
    public void LogError(object message)
    {
        string msg = _errorColor + message + "</color>\n";

        if (_textList.Count >= _maxMessages)
        {
            _textList.RemoveAt(0);
        }

        _text.text = string.Empty;
        _textList.Add(msg);

        for (int i = 0; i < _textList.Count; i++)
        {
            _text.text += _textList[i];
        }
    }
    
    public void LogException(object message)
    {
        string msg = _exceptionColor + message + "</color>\n";

        if (_textList.Count >= _maxMessages)
        {
            _textList.RemoveAt(0);
        }

        _text.text = string.Empty;
        _textList.Add(msg);

        for (int i = 0; i < _textList.Count; i++)
        {
            _text.text += _textList[i];
        }
    }
    
    /// <summary>
    /// Swaps only TopLeft and TopRight; other anchors stay unchanged.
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
