/*
 * Tweens a RectTransform's sizeDelta to a target and back on a repeating cycle. Awake records the
 * starting size. StartAnimation runs one coroutine that, after the start delay, starts an outbound
 * tween and a return tween delayed by the duration, then waits for both plus a pause.
 * StopAnimation stops it, and StopRepeating ends it at the next check.
 */
using System.Collections;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(RectTransform))]
public class UIRectTransformSizeDeltaAnimator : MonoBehaviour
{
    private RectTransform _rectTransform;

    private Vector2 _sourceSizeDelta;

    [SerializeField]
    private Vector2 _animationSizeDelta;
    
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
        // The return tween of every cycle restores this size.
        _sourceSizeDelta = _rectTransform.sizeDelta;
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
        if(_animating)
        {
            return;
        }

        // The coroutine handle is kept so StopAnimation can stop this run.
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
        _repeat = false;
    }

    private IEnumerator Animation()
    {
        yield return new WaitForSeconds(_startDelay);
        while (_repeat)
        {
            _rectTransform.DOSizeDelta(_animationSizeDelta, _duration)
                    .SetEase(_ease);

            // A delay equal to the duration makes it begin just as the outbound tween finishes.
            _rectTransform.DOSizeDelta(_sourceSizeDelta, _duration)
                    .SetEase(_ease).SetDelay(_duration);

            yield return new WaitForSeconds(_duration * 2 + _nextAnimationDelay);
        }
    }
}
