/*
 * Moves a UI element's anchored position away and back on a repeating cycle. Awake records the
 * starting anchored position, and StartAnimation runs one coroutine that first waits the start
 * delay. Each cycle then starts an outbound tween and a return tween delayed by its length, and
 * waits for both plus a pause. StopAnimation stops the coroutine, and the loop also ends when
 * _repeat is false.
 */
using System.Collections;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(Transform))]
public class UIRectTransformAnchoredPositionAnimator : MonoBehaviour
{
    /// <summary>
    /// Fetched with GetComponent in Awake, so the object must carry a RectTransform.
    /// </summary>
    private RectTransform _rectTransform;

    public enum PositionType
    {
        FromCurrentPosition,
        ToAnimationPosition
    }
    /// <summary>
    /// Locked during play mode so the mode cannot change while the loop runs.
    /// </summary>
    [DisableInPlayMode]
    [SerializeField]
    private PositionType _positionType;

    private Vector2 _sourcePosition;

    /// <summary>
    /// An offset from the start in FromCurrentPosition, and an absolute anchored position in
    /// ToAnimationPosition.
    /// </summary>
    [SerializeField]
    private Vector2 _animationPosition;
    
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
        _sourcePosition = _rectTransform.anchoredPosition;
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
        // Tweens already in flight are left to finish.
        _animating = false;
    }

    private IEnumerator Animation()
    {
        yield return new WaitForSeconds(_startDelay);
        while (_repeat)
        {
            if (_positionType == PositionType.FromCurrentPosition)
            {
                // Start (0, 0) with offset (0, 40) moves to (0, 40) and then back.
                Vector2 toAnimationPosition = _sourcePosition;
                toAnimationPosition.x += _animationPosition.x;
                toAnimationPosition.y += _animationPosition.y;

                _rectTransform.DOAnchorPos(toAnimationPosition, _duration)
                        .SetEase(_ease);

                _rectTransform.DOAnchorPos(_sourcePosition, _duration)
                        .SetEase(_ease).SetDelay(_duration);
            }
            else if (_positionType == PositionType.ToAnimationPosition)
            {
                _rectTransform.DOAnchorPos(_animationPosition, _duration)
                        .SetEase(_ease);

                _rectTransform.DOAnchorPos(_sourcePosition, _duration)
                        .SetEase(_ease).SetDelay(_duration);
            }

            // One cycle with the defaults lasts 0.2 × 2 + 1 = 1.4 seconds.
            yield return new WaitForSeconds(_duration * 2 + _nextAnimationDelay);
        }

        // Clears the guard once _repeat is false at the loop check.
        _animating = false;
    }
}
