/*
 * Moves a transform away and back on a repeating cycle with DOTween. Awake records the starting
 * world position, and StartAnimation launches one coroutine that first waits the start delay. Each
 * cycle then starts an outbound tween and a return tween delayed by its length, and waits for both
 * plus a pause. StopAnimation ends the coroutine.
 */
using System.Collections;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(Transform))]
public class TransformPositionAnimator : MonoBehaviour
{
    /// <summary>
    /// Hides the inherited transform property behind a copy cached in Awake.
    /// </summary>
    private Transform transform;

    public enum PositionType
    {
        FromCurrentPosition,
        ToAnimationPosition
    }
    [SerializeField]
    private PositionType _positionType;

    /// <summary>
    /// Stored as a Vector2, so z is dropped when it is recorded.
    /// </summary>
    private Vector2 _sourcePosition;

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
        transform = base.transform;
        _sourcePosition = transform.position;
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
        // This guard keeps a second coroutine from driving the same tweens.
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

        // Tweens already started keep running to their end.
        StopCoroutine(_animationCoroutine);
        _animating = false;
    }

    private IEnumerator Animation()
    {
        yield return new WaitForSeconds(_startDelay);
        while (_repeat)
        {
            if (_positionType == PositionType.FromCurrentPosition)
            {
                // The offset is added to the start: start (1, 2) with offset (0, 0.5) targets (1,
                // 2.5).
                Vector2 toAnimationPosition = _sourcePosition;
                toAnimationPosition.x += _animationPosition.x;
                toAnimationPosition.y += _animationPosition.y;

                // The Vector2 converts to a Vector3 with z of 0, so z is tweened to 0 as well.
                transform.DOMove(toAnimationPosition, _duration)
                        .SetEase(_ease);

                transform.DOMove(_sourcePosition, _duration)
                        .SetEase(_ease).SetDelay(_duration);
            }
            else if (_positionType == PositionType.ToAnimationPosition)
            {
                transform.DOMove(_animationPosition, _duration)
                        .SetEase(_ease);

                transform.DOMove(_sourcePosition, _duration)
                        .SetEase(_ease).SetDelay(_duration);
            }

            // One cycle with the defaults lasts 0.2 × 2 + 1 = 1.4 seconds.
            yield return new WaitForSeconds(_duration * 2 + _nextAnimationDelay);
        }

        // Reached only when _repeat is false at the loop check, and clears the guard.
        _animating = false;
    }
}
