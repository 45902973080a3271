/*
 * Pulses a TextMeshPro label's colour the same way: after _startDelay, each cycle tweens to
 * _animationColor, tweens back to the colour read in Awake, then pauses, for as long as _repeat
 * stays true. The coroutine is started and stopped through the public methods, and _animating
 * keeps StartAnimation from launching a second copy.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(TMPro.TextMeshProUGUI))]
[DisallowMultipleComponent]
public class UITextColorAnimator : MonoBehaviour
{
    #region Variables

    // **************************************************
    //     Private Serializable Variables
    // **************************************************
    [SerializeField] private Color _animationColor = ColorExtension.Red;

    [SerializeField] private Ease _ease = Ease.OutCubic;
    [SerializeField] private bool _animateOnStart = default;
    [Range(0.5f, 20.0f)] [SerializeField] private float _startDelay = 0.5f;
    [SerializeField] private float _duration = 0.2f;
    [SerializeField] private float _nextAnimationDelay = 1.0f;
    [SerializeField] private bool _repeat = true;

    // **************************************************
    //     Private Non Serializable Variables
    // **************************************************

    private TMPro.TextMeshProUGUI _text;
    private Color _sourceColor;
    private bool _animating = false;
    private Coroutine _animationCoroutine;
    #endregion

    #region Unity Methods
    private void Awake()
    {
        _text = GetComponent<TMPro.TextMeshProUGUI>();
        // Captured once, so the return tween targets the colour the label had at Awake, not any
        // colour set later.
        _sourceColor = _text.color;
    }

    private void Start()
    {
        if (_animateOnStart)
        {
            StartAnimation();
        }
    }
    #endregion

    #region Public Methods	
    [DisableInEditorMode]
    [Sirenix.OdinInspector.Button("Start Animation")]
    public void StartAnimation()
    {
        if (_animating) return;
        _animationCoroutine = StartCoroutine(Animation());
        _animating = true;
    }

    [DisableInEditorMode]
    [Sirenix.OdinInspector.Button("Stop Animation")]
    public void StopAnimation()
    {
        if (_animationCoroutine == null) return;
        // Only the coroutine stops; colour tweens already created keep running to their end.
        StopCoroutine(_animationCoroutine);
        _animating = false;
    }

    public void StopRepeating()
    {
        _repeat = false;
    }
    #endregion

    #region Private Methods

    private IEnumerator Animation()
    {
        yield return new WaitForSeconds(_startDelay);

        while (_repeat)
        {
            _text.DOColor(_animationColor, _duration).SetEase(_ease);
            // Delaying the return tween by _duration chains it after the first without a callback.
            _text.DOColor(_sourceColor, _duration).SetEase(_ease).SetDelay(_duration);

            // Per cycle this is 0.2 * 2 + 1.0 = 1.4 s with the defaults, all in scaled time.
            yield return new WaitForSeconds(_duration * 2 + _nextAnimationDelay);
        }
    }
    #endregion
}
