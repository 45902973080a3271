using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

[DisallowMultipleComponent]
public class HelpPowerup : MonoBehaviour
{
	private GameObject _letterGridGameObject;
	private GameObject _xGridGameObject;

	private TextMeshProUGUI[] _letterGridTextMeshProUguiArray;
	private TextMeshProUGUI[] _xGridTextMeshProUguiArray;

	private UIGame _uiGame;

	[SerializeField]
	private int _howManyLettersToAnimate;

	[SerializeField]
	private float _lifetime;

	private PowerUpExplanation _powerUpExplanation;

	private void Awake()
	{
		// Assumes exactly one XGrid and one LetterGrid; both are read by index 0 to 24, so each
		// needs at least 25 text children in matching order.
		_xGridGameObject = FindObjectOfType<XGrid>().gameObject;
		_letterGridGameObject = FindObjectOfType<LetterGrid>().gameObject;

		_letterGridTextMeshProUguiArray = _letterGridGameObject.GetComponentsInChildren<TextMeshProUGUI>();
		_xGridTextMeshProUguiArray = _xGridGameObject.GetComponentsInChildren<TextMeshProUGUI>();

		_uiGame = FindObjectOfType<UIGame>();
		_powerUpExplanation = FindObjectOfType<PowerUpExplanation>();

		StartCoroutine(KillAfterLifetime());
	}
    
	private void Start()
	{
		
	}

	public void ActivateHelpPowerup()
	{
		AnimateCharacterArray(FindCharactersToAnimate());
		AudioController.Instance.PlayPowerupSoundEffect();
		_powerUpExplanation.DisplayPowerUpExplanationText(PowerUpExplanation.PowerUp.Help, _lifetime);
		// The letter tweens are created on the grid texts, not on this object, so they keep
		// playing after it is destroyed.
		Destroy(gameObject);
	}

	public IEnumerator KillAfterLifetime()
	{
		yield return new WaitForSecondsRealtime(_lifetime);
		AudioController.Instance.PlayPowerupDisappearSoundEffect();
		Destroy(gameObject);
	}

	private char[] FindCharactersToAnimate()
	{
		// Slots not filled below keep the default char, which matches no letter in the grid.
		char[] charactersToAnimate = new char[_howManyLettersToAnimate];
		charactersToAnimate[0] = _uiGame.FindRandomLetterInWord();
		Debug.Log(charactersToAnimate[0].ToString());

		// First pass only counts cells that are not marked X and do not hold the first letter,
		// capping k at how many more letters can be picked; j keeps running across iterations.
		int j = 0;
		bool getCharacters = true;
		int k = 1;
		// We already have one character, find (characters to animate - 1)
		for (int i = 1; i < _howManyLettersToAnimate; i++)
		{
			// Look for the next character that can be animated, as long as 'j < 25'
			while (true)
			{
				// No more characters available to animate
				if (j >= 25)
				{
					getCharacters = false;
					break;
				}

				Debug.Log("j: " + j);
				// 1 - If it's not an X and it's not the character randomly chosen as the first one to animate, let's animate this one
				if (!(_xGridTextMeshProUguiArray[j].text == "X" || _letterGridTextMeshProUguiArray[j].text == charactersToAnimate[0].ToString()))
				{
					k++;
					j++;
					break;
				}
				// 2 - Skip it, look for the next one
				else
				{
					j++;
					continue;
				}
			}

			// If we have enough characters we can exit prematurely
			if (k >= _howManyLettersToAnimate)
			{
				Debug.Log("Found enough characters to animate.");
				break;
			}
			// We didn't find enough characters
			else if(!getCharacters)
			{
				Debug.Log("Not enough characters available to animate.");
				break;
			}
		}

		// Find random characters to animate that aren't the 'X'
		for (int i = 1; i < k; i++)
		{
			while (true)
			{
				int rand = Random.Range(0, 25);

				// 1 - If it's not an X, let's consider this one
				if (!(_xGridTextMeshProUguiArray[rand].text == "X"))
				{
					bool charactersAreNotEqual = true;

					// 1.1 - Ensure that we have no duplicates in 'charactersToAnimate' array
					for(int l = 0; l < i; l++)
					{
						if (_letterGridTextMeshProUguiArray[rand].text == charactersToAnimate[l].ToString())
						{
							charactersAreNotEqual = false;
							break;
						}
					}

					if(charactersAreNotEqual)
					{
						// Only the first character of the cell text is used.
						charactersToAnimate[i] = _letterGridTextMeshProUguiArray[rand].text.ToCharArray()[0];
						break;
					}
				}
				// 2 - Skip it, look for the next one
				else
				{
					continue;
				}
			}
		}

		return charactersToAnimate;
	}

	private void AnimateCharacterArray(char[] charactersToAnimate)
	{
		int charactersToAnimateLength = charactersToAnimate.Length;

		for (int i = 0; i < 25; i++)
		{
			for (int j = 0; j < charactersToAnimateLength; j++)
			{
				// Every grid cell whose letter matches any chosen one is animated, so a repeated
				// letter pulses in every cell.
				if (_letterGridTextMeshProUguiArray[i].text.ToCharArray()[0] == charactersToAnimate[j])
				{
					Sequence letterGridSequence = DOTween.Sequence();
					letterGridSequence.Append(_letterGridTextMeshProUguiArray[i].rectTransform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.25f));
					letterGridSequence.Append(_letterGridTextMeshProUguiArray[i].rectTransform.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.25f));
					// The pulse repeats 10 times, then the final zero-length step restores normal
					// scale.
					letterGridSequence.SetLoops(10);
					letterGridSequence.Append(_letterGridTextMeshProUguiArray[i].rectTransform.DOScale(Vector3.one, 0f));
					// Independent update ignores timeScale, so the pulse still plays while the
					// game is paused or slowed.
					letterGridSequence.SetUpdate(true);
				}
			}
		}
	}
}
