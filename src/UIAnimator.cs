/*
 * Plays DOTween show and hide motions on the first child RectTransform of its GameObject and
 * toggles two full-screen layers, a background and a middleground, taken from the scene's
 * UIController. Awake caches the camera, the layers and the child, and sizes both layers to the
 * camera, so every public method depends on it having run. DisplayAnimation and HideAnimation pick
 * their motion from the serialized enums. All tweens use SetUpdate(true), so they play even with
 * Time.timeScale at zero. Two Odin buttons preview the placement in edit mode.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class UIAnimator : MonoBehaviour
{
    #region Variables

    // **************************************************
    //     Enums
    // **************************************************
    private enum DisplayAnimationType
    {
        NormalToPosition = 0,
        ScaleAtPosition = 1,
        ScaleAtCenter = 2
    }

    private enum HideAnimationType
    {
        NormalToPosition = 0,
        ScaleAtCenterOfGameObject = 1
    }

    // **************************************************
    //     Private Serializable Variables
    // **************************************************
    [SerializeField] private DisplayAnimationType _displayAnimation;
    [SerializeField] private HideAnimationType _hideAnimation;

    /// <summary>
    /// Odin hides this field while the named method returns true: ScaleAtCenter works out its own
    /// height, so a display position would not be used there.
    /// </summary>
    [HideIf("DisplayPositionValidation")]
    [SerializeField] private Vector3 _displayPosition = new Vector3(0.0f, 0.0f, 0.0f);
    /// <summary>
    /// Hidden for ScaleAtCenterOfGameObject, which scales in place and never reads the hide
    /// position.
    /// </summary>
    [HideIf("HidePositionValidation")]
    [SerializeField] private Vector3 _hidePosition = new Vector3(0.0f, 0.0f, 0.0f);

    [SerializeField] private Ease _displayEase = Ease.OutBack;
    [SerializeField] private Ease _hideEase = Ease.OutBack;
    [Range(0.0f, 0.14f)] [SerializeField] private float _displayDuration = 0.14f;
    [Range(0.0f, 0.09f)] [SerializeField] private float _hideDuration = 0.09f;

    // **************************************************
    // Private Non Serializable Variables
    // **************************************************
    private Vector3 _displayPositionBackground;
    private Vector3 _hidePositionBackground = new Vector3(0.0f, 0.0f, 0.0f);

    private Camera _mainCamera;
    private UIController _uiController;

    private RectTransform _backgroundRectTransform;
    private RectTransform _middlegroundRectTransform;
    private RectTransform _uiRectTransform;

    private Image _backgroundImage;
    private Button _backgroundButton;
    private Image _middlegroundImage;
    private Button _middlegroundButton;

    #endregion

    #region Unity Methods
    private void Awake()
    {
        _mainCamera = Camera.main;
        _uiController = UIController.FindObjectOfType<UIController>();

        // The UIController must expose both layer objects, each carrying a RectTransform, an Image
        // and a Button; a missing one leaves a null field that the display and hide methods then
        // use.
        _backgroundRectTransform = _uiController.UIBackgroundGO.GetComponent<RectTransform>();
        _backgroundImage = _backgroundRectTransform.GetComponent<Image>();
        _backgroundButton = _backgroundRectTransform.GetComponent<Button>();

        _middlegroundRectTransform = _uiController.UIMiddlegroundGO.GetComponent<RectTransform>();
        _middlegroundImage = _middlegroundRectTransform.GetComponent<Image>();
        _middlegroundButton = _middlegroundRectTransform.GetComponent<Button>();

        // The animated panel is always child 0, so the order of this object's children in the
        // hierarchy matters.
        _uiRectTransform = transform.GetChild(0).GetComponent<RectTransform>();

        // Shown layers are anchored one screen height up, for example y = 1920 on a 1080 by 1920
        // camera; hidden ones go back to zero.
        _displayPositionBackground = new Vector3(0.0f, _mainCamera.pixelHeight, 0.0f);

        _backgroundRectTransform.sizeDelta = new Vector2(_mainCamera.pixelWidth, _mainCamera.pixelHeight);
        _middlegroundRectTransform.sizeDelta = new Vector2(_mainCamera.pixelWidth, _mainCamera.pixelHeight);
    }

    private void Start()
    {

    }
    #endregion

    #region Public Methods	
    public void DisplayAnimation()
    {
        // NormalToPosition snaps the panel to the hide position first and then slides it to the
        // display position, so every showing starts from the same place.
        if (_displayAnimation == DisplayAnimationType.NormalToPosition)
        {
            _uiRectTransform.anchoredPosition = _hidePosition;

            _uiRectTransform.SetPivot(new Vector2(0.5f, 1.0f));
            _uiRectTransform.localScale = Vector3.one;

            _uiRectTransform.DOAnchorPos3D(_displayPosition, _displayDuration, false).SetEase(_displayEase).SetUpdate(true);
        }
        else if (_displayAnimation == DisplayAnimationType.ScaleAtPosition)
        {
            // Vector2 equality in Unity is approximate; with a centre pivot the panel starts at
            // half the display position, for example (0, -400) gives (0, -200), and grows from
            // zero scale.
            if (_uiRectTransform.pivot == Vector2.one / 2)
            {
                _uiRectTransform.anchoredPosition = _displayPosition / 2;
                _uiRectTransform.localScale = Vector3.zero;
                _uiRectTransform.DOScale(Vector3.one, _displayDuration).SetEase(_displayEase).SetUpdate(true);
            }
            else
            {
                // Otherwise the display position is applied under a top-centre pivot, and the
                // pivot is then set to the centre before the scale-up starts from zero.
                _uiRectTransform.SetPivot(new Vector2(0.5f, 1.0f));

                _uiRectTransform.anchoredPosition = _displayPosition;

                _uiRectTransform.SetPivot(new Vector2(0.5f, 0.5f));
                _uiRectTransform.localScale = Vector3.zero;
                _uiRectTransform.DOScale(Vector3.one, _displayDuration).SetEase(_displayEase).SetUpdate(true);
            }
        }
        else if (_displayAnimation == DisplayAnimationType.ScaleAtCenter)
        {
            Vector2 uiPosition = Vector2.zero;

            _uiRectTransform.SetPivot(new Vector2(0.5f, 0.5f));

            // Integer division, for example 1081 / 2 = 540; the point is projected at the near
            // clip plane, and only its y reaches the panel through NewY.
            uiPosition = _mainCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, _mainCamera.nearClipPlane));
            _uiRectTransform.position = _uiRectTransform.position.NewY(uiPosition.y);

            _uiRectTransform.localScale = Vector3.zero;
            _uiRectTransform.DOScale(Vector3.one, _displayDuration).SetEase(_displayEase).SetUpdate(true);
        }
    }

    public void HideAnimation()
    {
        if (_hideAnimation == HideAnimationType.NormalToPosition)
        {
            _uiRectTransform.pivot = new Vector2(0.5f, 1.0f);
            _uiRectTransform.localScale = Vector3.one;

            // The hide slide leaves the panel at the hide position, which is where the
            // NormalToPosition display starts from.
            _uiRectTransform.DOAnchorPos3D(_hidePosition, _hideDuration, false).SetEase(_hideEase).SetUpdate(true);
        }
        else if (_hideAnimation == HideAnimationType.ScaleAtCenterOfGameObject)
        {
            // The scale-down shrinks around the panel centre to zero; each display mode sets the
            // scale again, so nothing else needs to restore it.
            _uiRectTransform.SetPivot(new Vector2(0.5f, 0.5f));
            _uiRectTransform.localScale = Vector3.one;

            _uiRectTransform.DOScale(Vector3.zero, _hideDuration).SetEase(_hideEase).SetUpdate(true);
        }
    }

    /// <summary>
    /// Turns on the layer's Button, moves it to the display anchored position and fades its Image
    /// linearly to 80% alpha over 0.1 s.
    /// </summary>
    public void DisplayBackgroundAnimation()
    {
        _backgroundButton.interactable = true;
        _backgroundRectTransform.anchoredPosition = _displayPositionBackground;

        _backgroundImage.DOFade(0.80f, 0.10f).SetEase(Ease.Linear).SetUpdate(true);
    }

    public void DisplayMiddlegroundAnimation()
    {
        _middlegroundButton.interactable = true;
        _middlegroundRectTransform.anchoredPosition = _displayPositionBackground;

        _middlegroundImage.DOFade(0.80f, 0.10f).SetEase(Ease.Linear).SetUpdate(true);
    }

    /// <summary>
    /// Hiding only moves the background back to zero and disables its Button; the alpha reached by
    /// the fade is left as it is.
    /// </summary>
    public void HideBackgroundAnimation()
    {
        _backgroundButton.interactable = false;
        _backgroundRectTransform.anchoredPosition = _hidePositionBackground;
    }

    public void HideMiddlegroundAnimation()
    {
        _middlegroundButton.interactable = false;
        _middlegroundRectTransform.anchoredPosition = _hidePositionBackground;
    }
    #endregion

    #region Private and Protected Methods
    /// <summary>
    /// Inspector-only preview: Awake does not run in edit mode, so the child RectTransform is
    /// fetched again here before it is moved.
    /// </summary>
    [DisableInPlayMode]
    [Sirenix.OdinInspector.Button("Set Display Position")]
    private void SetDisplayPosition()
    {
        _uiRectTransform = transform.GetChild(0).GetComponent<RectTransform>();

        if (_displayAnimation == DisplayAnimationType.NormalToPosition)
        {
            _uiRectTransform.anchoredPosition = _displayPosition;
        }
        else if (_displayAnimation == DisplayAnimationType.ScaleAtPosition)
        {
            _uiRectTransform.anchoredPosition = _displayPosition;
        }
        else if (_displayAnimation == DisplayAnimationType.ScaleAtCenter)
        {
            Vector2 uiPosition = Vector2.zero;
            Vector2 uiAnchoredPosition = Vector2.zero;

            uiPosition = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, Camera.main.nearClipPlane));
            _uiRectTransform.position = _uiRectTransform.position.NewY(uiPosition.y);

            // After centring vertically, the anchored y is raised by half the panel height, for
            // example a height of 600 adds 300.
            uiAnchoredPosition = _uiRectTransform.anchoredPosition;
            uiAnchoredPosition.y += _uiRectTransform.sizeDelta.y / 2;
            _uiRectTransform.anchoredPosition = uiAnchoredPosition;
        }
    }

    [DisableInPlayMode]
    [Sirenix.OdinInspector.Button("Set Hide Position")]
    private void SetHidePosition()
    {
        _uiRectTransform = transform.GetChild(0).GetComponent<RectTransform>();

        if (_hideAnimation == HideAnimationType.NormalToPosition)
        {
            _uiRectTransform.anchoredPosition = _hidePosition;
        }
        else if (_hideAnimation == HideAnimationType.ScaleAtCenterOfGameObject)
        {
            _uiRectTransform.anchoredPosition3D = Vector3.zero;
        }
    }

    private bool DisplayPositionValidation()
    {
        if (_displayAnimation == DisplayAnimationType.ScaleAtCenter)
            return true;
        return false;
    }

    private bool HidePositionValidation()
    {
        if (_hideAnimation == HideAnimationType.ScaleAtCenterOfGameObject)
            return true;
        return false;
    }
    #endregion
}
