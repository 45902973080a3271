/*
 * Shows the saved gem count as grouped number text and animates it toward a new value. Start shows
 * the stored value. UpdateCoinText stops any running count and starts a coroutine that
 * interpolates from the amount currently shown to the current save value over _duration seconds,
 * then snaps to the target.
 */
using System.Collections;
using UnityEngine;

[DisallowMultipleComponent]
public class UIViewCoin : MonoBehaviour
{
    public float Duration
    {
        get { return _duration; }
        private set { _duration = value; }
    }

    #region Fields

    [SerializeField]
    private TMPro.TextMeshProUGUI _coinText;

    private int _coinAmount;

    [SerializeField]
    private float _duration = 0.25f;

    /// <summary>
    /// Kept so that a new update can stop the old count; the new count then starts from the partly
    /// counted value in _coinAmount.
    /// </summary>
    private Coroutine _coinCountCoroutine;

    #endregion

    // Awake is called when the script instance is being loaded.
    void Awake()
    {

    }

    // Start is called before the first frame update
    void Start()
    {
        _coinText.text = string.Format("{0:n0}", SaveGameController.Instance.SaveGameData.Gem);
        _coinAmount = SaveGameController.Instance.SaveGameData.Gem;
    }

    public void UpdateCoinText()
    {
        if (_coinCountCoroutine != null)
        {
            StopCoroutine(_coinCountCoroutine);
        }
        _coinCountCoroutine = StartCoroutine(CoinCountToTarget(SaveGameController.Instance.SaveGameData.Gem));
    }

    private IEnumerator CoinCountToTarget(int targetAmount)
    {
        int startAmount = _coinAmount;

        // Uses scaled Time.deltaTime. Example: from 100 to 200 over 0.25 s, at 0.1 s progress is
        // 0.4 and 140 is shown.
        for (float timer = 0; timer < _duration; timer += Time.deltaTime)
        {
            float progress = timer / _duration;
            _coinAmount = (int)Mathf.Lerp(startAmount, targetAmount, progress);
            _coinText.text = string.Format("{0:n0}", _coinAmount);
            yield return null;
        }

        // Sets the exact target, because the loop exits before progress reaches 1 and is skipped
        // entirely when _duration is 0 or less.
        _coinAmount = targetAmount;
        _coinText.text = string.Format("{0:n0}", _coinAmount);
    }
}
