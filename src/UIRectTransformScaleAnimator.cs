/*
 * Pulses a RectTransform's local scale to a target and back on a repeating cycle. Awake records
 * the starting scale. StartAnimation runs one coroutine that, after the start delay, starts an
 * outbound and a delayed return scale tween each cycle, then waits for both plus a pause.
 * StopAnimation stops it at once, while StopRepeating lets the current cycle finish.
 */
using System.Collections;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(RectTransform))]
public class UIRectTransformScaleAnimator : MonoBehaviour
{
    private RectTransform _rectTransform;

    private Vector3 _sourceScale;

    [SerializeField]
    private Vector2 _animationScale;
    
    [SerializeField]
    private Ease _ease = Ease.OutSine;

    [Range(0.5f, 20f)]
    [SerializeField]
    private float _startDelay = 0.5f;

    [SerializeField]
    private float _duration = 0.2f;

    [SerializeField]
    private float _nextAnimationDelay = 1f;

    [SerializeField]
    private bool _repeat = true;

    [SerializeField]
    private bool _animateOnStart;

    private bool _animating;

    private Coroutine _animationCoroutine;

    private void Awake()
    {
        _rectTransform = GetComponent<RectTransform>();
        _sourceScale = _rectTransform.localScale;
    }

    void Start()
    {
        if(_animateOnStart)
        {
            StartAnimation();
        }
    }

    [DisableInEditorMode]
    [Button("Start Animation")]
    public void StartAnimation()
    {
        // This guard prevents two loops from running at once.
        if(_animating)
        {
            return;
        }

        _animationCoroutine = StartCoroutine(Animation());
        _animating = true;
    }

    [DisableInEditorMode]
    [Button("Stop Animation")]
    public void StopAnimation()
    {
        if(_animationCoroutine == null)
        {
            return;
        }

        StopCoroutine(_animationCoroutine);
        _animating = false;
    }

    public void StopRepeating()
    {
        // The loop exits at its next check; _animating stays set afterwards.
        _repeat = false;
    }

    private IEnumerator Animation()
    {
        yield return new WaitForSeconds(_startDelay);
        while (_repeat)
        {
            // z stays at the recorded value.
            _rectTransform.DOScale(new Vector3(_animationScale.x, _animationScale.y, _sourceScale.z), _duration)
                    .SetEase(_ease);

            _rectTransform.DOScale(new Vector3(_sourceScale.x, _sourceScale.y, _sourceScale.z), _duration)
                    .SetEase(_ease).SetDelay(_duration);

            yield return new WaitForSeconds(_duration * 2 + _nextAnimationDelay);
        }
    }
}
