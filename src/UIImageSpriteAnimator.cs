/*
 * Swaps an Image's sprite to another sprite and back on a repeating cycle. Color tweens to white
 * serve as timers. When the first tween ends, the sprite changes, and when the second, delayed by
 * the duration, ends, the original sprite returns. StartAnimation runs one coroutine,
 * StopAnimation stops it, and StopRepeating ends the loop at its next check.
 */
using System.Collections;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(Image))]
public class UIImageSpriteAnimator : MonoBehaviour
{
    private Image _image;

    private Sprite _sourceSprite;
    [SerializeField]
    private Sprite _animationSprite;
    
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
        // This sprite is restored at the end of each cycle.
        _sourceSprite = _image.sprite;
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
        _repeat = false;
    }

    private void AnimationSprite()
    {
        _image.sprite = _animationSprite;
    }

    private void SourceSprite()
    {
        _image.sprite = _sourceSprite;
    }

    private IEnumerator Animation()
    {
        yield return new WaitForSeconds(_startDelay);
        while (_repeat)
        {
            // Also sets the color to white; with a 0.2 s duration the sprite switches at 0.2 s.
            _image.DOColor(Color.white, _duration)
                    .SetEase(_ease).OnComplete(AnimationSprite);

            // Restores the source sprite at 0.4 s with the defaults; it then shows for 1.2 s until
            // the next cycle swaps it again.
            _image.DOColor(Color.white, _duration)
                    .SetEase(_ease).OnComplete(SourceSprite).SetDelay(_duration);

            yield return new WaitForSeconds(_duration * 2 + _nextAnimationDelay);
        }
    }
}
