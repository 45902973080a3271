/*
 * Pulses a text label without end, starting in Awake. It also shows a power-up hint for a given
 * number of seconds before clearing it.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

[DisallowMultipleComponent]
public class PowerUpExplanation : MonoBehaviour
{
    public enum PowerUp
    {
        Help,
        SlowDown
    }

    private TextMeshProUGUI _powerUpExplainationTextMeshProUgui;

    private void Awake()
    {
        _powerUpExplainationTextMeshProUgui = GetComponent<TextMeshProUGUI>();

        AnimatePowerUpExplanationText();
    }

    public void AnimatePowerUpExplanationText()
    {
        Sequence sequence = DOTween.Sequence();

        sequence.Append(_powerUpExplainationTextMeshProUgui.rectTransform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.25f));
        sequence.Append(_powerUpExplainationTextMeshProUgui.rectTransform.DOScale(new Vector3(1.2f, 1.2f, 1.0f), 0.25f));

        // -1 loops forever, and SetUpdate(true) makes the pulse ignore Time.timeScale, so it keeps
        // going while the game is slowed or paused.
        sequence.SetLoops(-1);
        sequence.SetUpdate(true);
    }

    public void DisplayPowerUpExplanationText(PowerUp currentPowerUp, float lifetime)
    {
        // Only Help sets text; SlowDown leaves the current text as it is, but the hide is still
        // scheduled.
        switch (currentPowerUp)
        {
            case PowerUp.Help:
                _powerUpExplainationTextMeshProUgui.text = "Pick one of the three!";
                break;
        }

        // Invoke by name runs after lifetime seconds; a new call does not cancel hides already
        // pending.
        Invoke("HidePowerUpExplanationText", lifetime);
    }

    public void HidePowerUpExplanationText()
    {
        _powerUpExplainationTextMeshProUgui.text = string.Empty;
    }
}
