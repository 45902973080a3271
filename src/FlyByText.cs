/*
 * Shows a randomly chosen feedback phrase that flies upward after a letter pick, with a matching
 * sound. FlyBy reads the current selection state from the scene's UIGame, picks the hit, miss or
 * wrong phrase pool and plays its sound. It then tweens the text upward from the start position
 * captured in Awake, and Hide clears the text.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;

[DisallowMultipleComponent]
public class FlyByText : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI _flyByTextMeshProUgui;

    [SerializeField]
    private float _flyBySpeed;

    /// <summary>
    /// Points at whichever pool the last FlyBy chose; it is reassigned on every call.
    /// </summary>
    private string[] _flyByTextDictionaryStringArray;

    private string[] _hitFlyByTextStringArray;
    private string[] _missFlyByTextStringArray;
    private string[] _wrongFlyByTextStringArray;

    private UIGame _uiGame;

    private RectTransform _flyByTextRectTransform;
    private Vector3 _startPositionVector3;

    private void Awake()
    {
        _hitFlyByTextStringArray = new [] { "Nice One!", "Nailed it!", "You're making this look easy!", "Keep up the great work!" };
        _missFlyByTextStringArray = new [] { "Ooh... Tough break...", "Are you even trying?", "Well that certainly didn't help...", "Oops! Try again!" };
        _wrongFlyByTextStringArray = new [] { "Back to the drawing board!", "Not quite!", "Wrong letter!", "Keep thinking!" };

        _uiGame = FindObjectOfType<UIGame>();

        _flyByTextRectTransform = _flyByTextMeshProUgui.GetComponent<RectTransform>();
        // This world position, recorded once, is where every fly-by restarts.
        _startPositionVector3 = _flyByTextRectTransform.position;
    }

    void Start()
    {
    }

    public void FlyBy()
    {
        // A zero-length tween back to the recorded start, so each fly-by begins from the same
        // place and not from where the last one ended.
        _flyByTextRectTransform.DOMove(_startPositionVector3, 0f);

        if (_uiGame.CurrentSelectionState == UIGame.SelectionState.Hit)
        {
            _flyByTextDictionaryStringArray = _hitFlyByTextStringArray;
            AudioController.Instance.PlayRightLetterEffect();
        }
        else if (_uiGame.CurrentSelectionState == UIGame.SelectionState.Miss)
        {
            _flyByTextDictionaryStringArray = _missFlyByTextStringArray;
            AudioController.Instance.PlayMissSoundEffect();
        }
        else
        {
            _flyByTextDictionaryStringArray = _wrongFlyByTextStringArray;
            AudioController.Instance.PlayWrongLetterSoundEffect();
        }

        // Integer Random.Range excludes its upper bound, so with four phrases the index is 0 to 3.
        _flyByTextMeshProUgui.text = _flyByTextDictionaryStringArray[Random.Range(0, _flyByTextDictionaryStringArray.Length)];

        // Moves local y to 500 over _flyBySpeed seconds, so that field acts as a duration.
        _flyByTextRectTransform.DOLocalMoveY(500f, _flyBySpeed);
    }

    public void Hide()
    {
        _flyByTextMeshProUgui.text = string.Empty;
    }
}
