/*
 * Shows the saved score as grouped number text and counts it toward a new value. Start shows the
 * stored score. UpdateScoreText stops any running count and starts a coroutine that interpolates
 * from the amount shown to the current saved score over _duration seconds.
 */
using System.Collections;
using UnityEngine;

[DisallowMultipleComponent]
public class UIViewScore : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private TMPro.TextMeshProUGUI _scoreText;

    private int _scoreAmount;

    [SerializeField]
    private float _duration = 0.25f;

    /// <summary>
    /// Lets a new update stop the old count, which restarts from the partly counted _scoreAmount.
    /// </summary>
    private Coroutine _scoreCountCoroutine;

    #endregion

    void Awake()
    {

    }

    // Start is called before the first frame update
    void Start()
    {
        _scoreText.text = string.Format("{0:n0}", SaveGameController.Instance.SaveGameData.Score);
        _scoreAmount = SaveGameController.Instance.SaveGameData.Score;
    }

    public void UpdateScoreText()
    {
        if (_scoreCountCoroutine != null)
        {
            StopCoroutine(_scoreCountCoroutine);
        }
        _scoreCountCoroutine = StartCoroutine(ScoreCountToTarget(SaveGameController.Instance.SaveGameData.Score));
    }

    private IEnumerator ScoreCountToTarget(int targetAmount)
    {
        int startAmount = _scoreAmount;

        // Advances by scaled Time.deltaTime, so the count stalls when time is scaled to 0.
        for (float timer = 0; timer < _duration; timer += Time.deltaTime)
        {
            float progress = timer / _duration;
            _scoreAmount = (int)Mathf.Lerp(startAmount, targetAmount, progress);
            _scoreText.text = string.Format("{0:n0}", _scoreAmount);
            yield return null;
        }

        // Sets the exact target, since the loop ends before progress reaches 1.
        _scoreAmount = targetAmount;
        _scoreText.text = string.Format("{0:n0}", _scoreAmount);
    }
}
