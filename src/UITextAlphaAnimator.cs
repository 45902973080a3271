/*
 * Pulses a TextMeshPro label's alpha in a coroutine: after a start delay, each cycle fades to
 * _animationAlpha, fades back to the alpha captured in Awake, and waits before the next cycle
 * while _repeat is true. StartAnimation and StopAnimation start and stop that coroutine, with
 * _animating keeping a second one from starting.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(TMPro.TextMeshProUGUI))]
[DisallowMultipleComponent]
public class UITextAlphaAnimator : MonoBehaviour
{
    #region Variables

    // **************************************************
    //     Private Serializable Variables
    // **************************************************
    [SerializeField] private float _animationAlpha = default;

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
    private float _sourceAlpha;
    private bool _animating = false;
    private Coroutine _animationCoroutine;
    #endregion

    #region Unity Methods
    private void Awake()
    {
        _text = GetComponent<TMPro.TextMeshProUGUI>();
        _sourceAlpha = _text.alpha;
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
        // Stopping the coroutine ends future cycles only; fades already handed to DOTween keep
        // playing.
        StopCoroutine(_animationCoroutine);
        _animating = false;
    }

    public void StopRepeating()
    {
        // The loop reads this flag once per cycle, so the running cycle finishes first.
        _repeat = false;
    }
    #endregion

    #region Private Methods

    private IEnumerator Animation()
    {
        yield return new WaitForSeconds(_startDelay);

        while (_repeat)
        {
            _text.DOFade(_animationAlpha, _duration).SetEase(_ease);
            // The return fade is delayed by one duration so it starts as the first ends; both use
            // scaled time, unlike UIAnimator's tweens.
            _text.DOFade(_sourceAlpha, _duration).SetEase(_ease).SetDelay(_duration);

            // One cycle lasts two fades plus the pause, for example 0.2 * 2 + 1.0 = 1.4 s.
            yield return new WaitForSeconds(_duration * 2 + _nextAnimationDelay);
        }
    }
    #endregion
}
