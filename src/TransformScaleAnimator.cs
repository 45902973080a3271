/*
 * Pulses a transform's local scale to a target and back on a repeating cycle. Awake records the
 * starting scale. StartAnimation runs one coroutine that, after the start delay, starts a
 * scale-out tween and a delayed scale-back tween each cycle, then waits for both plus a pause,
 * until StopAnimation stops it.
 */
using System.Collections;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

[DisallowMultipleComponent]
[RequireComponent(typeof(Transform))]
public class TransformScaleAnimator : MonoBehaviour
{
    private Transform transform;

    private Vector3 _sourceScale;

    [SerializeField]
    private Vector2 _animationScale = new Vector2(1f, 1f);
    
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
        _sourceScale = transform.localScale;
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
        _animating = false;
    }

    private IEnumerator Animation()
    {
        yield return new WaitForSeconds(_startDelay);
        while (_repeat)
        {
            // z keeps the recorded value; only x and y change.
            transform.DOScale(new Vector3(_animationScale.x, _animationScale.y, _sourceScale.z), _duration)
                    .SetEase(_ease);

            transform.DOScale(new Vector3(_sourceScale.x, _sourceScale.y, _sourceScale.z), _duration)
                    .SetEase(_ease).SetDelay(_duration);

            // The loop exits only if _repeat is false, and leaving it does not clear _animating,
            // so StartAnimation stays blocked until StopAnimation is called.
            yield return new WaitForSeconds(_duration * 2 + _nextAnimationDelay);
        }
    }
}
