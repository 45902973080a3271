/*
 * Flashes an Image's color to a chosen color and back on a repeating cycle. Awake records the
 * starting color. StartAnimation runs one coroutine that, after the start delay, tweens to the
 * flash color, tweens back after a delay equal to the duration, and waits before the next cycle.
 * StopRepeating lets the loop end at its next check.
 */
using System.Collections;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(Image))]
public class UIImageColorAnimator : MonoBehaviour
{
    private Image _image;

    private Color _sourceColor;

    [SerializeField]
    private Color _animationColor = ColorExtension.Red;
    
    [SerializeField]
    private Ease _ease = Ease.OutCubic;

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
        _image = GetComponent<Image>();
        _sourceColor = _image.color;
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

    public void StopRepeating()
    {
        // Takes effect at the next loop check, after the current cycle's wait, so the running
        // flash finishes.
        _repeat = false;
    }

    private IEnumerator Animation()
    {
        yield return new WaitForSeconds(_startDelay);
        while (_repeat)
        {
            _image.DOColor(_animationColor, _duration)
                    .SetEase(_ease);

            // A delay equal to the duration starts the return just as the outbound tween ends.
            _image.DOColor(_sourceColor, _duration)
                    .SetEase(_ease).SetDelay(_duration);

            // A cycle lasts two durations plus the pause; _animating stays set once the loop
            // exits.
            yield return new WaitForSeconds(_duration * 2 + _nextAnimationDelay);
        }
    }
}
