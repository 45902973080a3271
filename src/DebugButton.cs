/*
 * Spawns a button from a prefab on wake and has the scene's DebugController anchor it to a chosen
 * corner, exposing the Button for other code to wire up.
 */
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
[RequireComponent(typeof(DebugController))]
public class DebugButton : MonoBehaviour
{
    #region Fields

    [SerializeField]
    DebugController.AnchorType _anchor = DebugController.AnchorType.TopRight;

    DebugController.AnchorType _previousAnchor;

    [SerializeField]
    GameObject _buttonPrefab;

    RectTransform _rectTransform;

    DebugController _debugController;

    #endregion

    #region Properties

    /// <summary>
    /// Stays null if this component was disabled at wake.
    /// </summary>
    public Button ButtonHandle { get; private set; }

    #endregion

    #region Unity Standard Methods

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        // Unity calls Awake even on a disabled component, so this check keeps a disabled one from
        // spawning a button.
        if (enabled == false)
        {
            return;
        }

        GameObject buttonGameObject = Instantiate(_buttonPrefab);
        buttonGameObject.name = "Demo Button";

        _rectTransform = buttonGameObject.GetComponent<RectTransform>();

        ButtonHandle = buttonGameObject.GetComponent<Button>();

        // Finds any DebugController in the scene, not necessarily the one this component requires.
        _debugController = FindObjectOfType<DebugController>();

        _debugController.SetAnchorPosition(_anchor, _rectTransform);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    #endregion
}
