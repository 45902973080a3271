/*
 * Tracks the gem total as a scene-persistent singleton, loaded from SaveGameData at Start;
 * UpdateGemCount saves it and refreshes the UIViewCoin text after each change. Gems appear as
 * enabled Images in a 25-cell grid with weighted random sprites. Collecting one tweens it to the
 * gem icon, adds its value, hides it and snaps it back for reuse. WinLevel gives every win gem the
 * current difficulty's sprite and sends them to the icon in turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

[DisallowMultipleComponent]
public class GemController : MonoBehaviour
{
	#region Singleton
	public static GemController Instance;
	#endregion

	#region Variables
	private int _gemCount;
	public int GemCount
	{
		get { return _gemCount; }
		private set { _gemCount = value; }
	}

	[SerializeField]
	private TextMeshProUGUI _gemCountTextMeshProUgui;

	[SerializeField]
	private float[] _gemTypeSpawnChanceFloatArray;

	[SerializeField]
	private Sprite[] _gemSpriteArray;

	[SerializeField]
	private GameObject _gemGridGameObject;

	[SerializeField]
	private float _gemSpawnChance;

	private Gem[] _gemGridGemArray;

	[SerializeField]
	private float _animationDuration;

	[SerializeField]
	private GameObject _gemIconGameObject;

	private UIViewCoin _uiViewCoin;

	[SerializeField]
	private TextMeshProUGUI _gemsAddedTextMeshProUgui;

	private UIDifficultySelect _uiDifficultySelect;

	[SerializeField]
	private GameObject _winGemsGameObject;

	private Gem[] _winGemArray;

	[SerializeField]
	private float _winGemAnimationSeparationTime;
	#endregion

	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(this);
		}
		else if (this != Instance)
		{
			Destroy(gameObject);

			return;
		}

		// A duplicate has already returned, so only the kept instance caches these references.
		_gemGridGemArray = _gemGridGameObject.GetComponentsInChildren<Gem>();
		_uiViewCoin = GetComponent<UIViewCoin>();
		_uiDifficultySelect = FindObjectOfType<UIDifficultySelect>();
		_winGemArray = _winGemsGameObject.GetComponentsInChildren<Gem>();
	}

	private void Start()
	{
		_gemCount = SaveGameController.Instance.SaveGameData.Gem;
		UpdateGemCount();
	}

	public void DecreaseGemCountByAmount(int amount)
	{
		_gemCount -= amount;
		UpdateGemCount();
	}

	public void GodMode()
	{
		_gemCount = 100000;
		// Only the label changes here; the 100000 total reaches the save on the next
		// UpdateGemCount call.
		_gemCountTextMeshProUgui.text = _gemCount.ToString();
	}

	public void SpawnGems()
	{
		const int GEM_GRID_LENGTH = 25;

		for (int i = 0; i < GEM_GRID_LENGTH; i++)
		{
			// Each of the 25 cells is rolled on its own, so a 0.2 chance shows about 5 gems on
			// average. A miss leaves a cell as it was, and a hit may replace a gem already shown.
			// The roll's result indexes _gemSpriteArray, so weights and sprites must line up.
			if(Random.Range(0f, 1f) < _gemSpawnChance)
			{
				Image gemImage = _gemGridGemArray[i].GetComponent<Image>();
				gemImage.sprite = _gemSpriteArray[RandomExtension.WeightedFloatsSingleRoll(_gemTypeSpawnChanceFloatArray)];
				gemImage.enabled = true;
			}
		}
	}

	public void DespawnGems()
	{
		const int GEM_GRID_LENGTH = 25;

		for(int i = 0; i < GEM_GRID_LENGTH; i++)
		{
			Image gemImage = _gemGridGemArray[i].GetComponent<Image>();
			gemImage.enabled = false;
		}
	}

	public void CollectGem(Gem gem)
	{
		Image gemImage = gem.GetComponent<Image>();

		if (gemImage.enabled)
		{
			StartCoroutine(AnimateGemCollection(gemImage));
		}
	}

	public IEnumerator AnimateGemCollection(Image gemImage)
	{
		Vector3 originalPositionVector3 = gemImage.rectTransform.position;
		gemImage.rectTransform.DOMove(_gemIconGameObject.transform.position, _animationDuration);
		yield return new WaitForSeconds(_animationDuration);

		// The value depends on which sprite is shown, compared by reference: sprite 0 adds 1,
		// sprite 1 adds 3, and sprite 2 adds 5 with the big sound. Any other sprite adds nothing,
		// but the gem is still hidden.
		if(gemImage.sprite == _gemSpriteArray[0])
		{
			_gemCount++;
			_gemsAddedTextMeshProUgui.text = "+1";
			AudioController.Instance.PlayGemSoundEffect();
		}
		else if(gemImage.sprite == _gemSpriteArray[1])
		{
			_gemCount += 3;
			_gemsAddedTextMeshProUgui.text = "+3";
			AudioController.Instance.PlayGemSoundEffect();
		}
		else if (gemImage.sprite == _gemSpriteArray[2])
		{
			_gemCount += 5;
			_gemsAddedTextMeshProUgui.text = "+5";
			AudioController.Instance.PlayBigGemSoundEffect();
		}

		UpdateGemCount();

		gemImage.enabled = false;
		// A zero-length tween snaps the hidden Image back to its position from before the flight,
		// so the cell is in place for the next SpawnGems.
		gemImage.rectTransform.DOMove(originalPositionVector3, 0f);
		// The "+N" label stays up for twice the coin view's Duration before being cleared.
		yield return new WaitForSeconds(_uiViewCoin.Duration * 2);

		_gemsAddedTextMeshProUgui.text = string.Empty;
	}

	public void UpdateGemCount()
	{
		SaveGameController.Instance.SaveGameData.Gem = _gemCount;
		SaveGameController.Instance.SaveGame();
		_uiViewCoin.UpdateCoinText();
	}

	public void ResetGems()
	{
		_gemCount = 0;
		UpdateGemCount();
	}

	public void WinLevel()
	{
		int totalWinGemsLength = _winGemArray.Length;
		Image[] winGemImage = new Image[totalWinGemsLength];
		int gemValue = 0;

		for (int i = 0; i < totalWinGemsLength; i++)
		{
			winGemImage[i] = _winGemArray[i].GetComponent<Image>();
		}

		// Difficulty picks one tier for all win gems: Easy uses sprite 0 worth 1, Medium sprite 1
		// worth 3, and anything else sprite 2 worth 5. For example, 4 win gems on Medium add 12.
		if (_uiDifficultySelect.CurrentDifficulty == UIDifficultySelect.Difficulty.Easy)
		{
			for (int i = 0; i < totalWinGemsLength; i++)
			{
				winGemImage[i].sprite = _gemSpriteArray[0];
				winGemImage[i].enabled = true;
			}

			gemValue = 1;
		}
		else if(_uiDifficultySelect.CurrentDifficulty == UIDifficultySelect.Difficulty.Medium)
		{
			for (int i = 0; i < totalWinGemsLength; i++)
			{
				winGemImage[i].sprite = _gemSpriteArray[1];
				winGemImage[i].enabled = true;
			}

			gemValue = 3;
		}
		else
		{
			for (int i = 0; i < totalWinGemsLength; i++)
			{
				winGemImage[i].sprite = _gemSpriteArray[2];
				winGemImage[i].enabled = true;
			}

			gemValue = 5;
		}

		StartCoroutine(AnimateWinGemCollection(totalWinGemsLength, winGemImage, gemValue));
	}

	public IEnumerator AnimateWinGemCollection(int numberOfWinGems, Image [] winGemImage, int gemValue)
	{
		for (int i = 0; i < numberOfWinGems; i++)
		{
			// Each gem's coroutine starts without being awaited, then the loop pauses, so the
			// flights overlap in a staggered wave. The label clears after all the pauses plus
			// twice the coin Duration.
			StartCoroutine(AnimateIndividualWinGem(winGemImage[i], gemValue));
			yield return new WaitForSeconds(_winGemAnimationSeparationTime);
		}

		yield return new WaitForSeconds(_uiViewCoin.Duration * 2);
		_gemsAddedTextMeshProUgui.text = string.Empty;
	}

	public IEnumerator AnimateIndividualWinGem(Image winGemImage, int gemValue)
	{
		Vector3 originalPositionVector3 = winGemImage.rectTransform.position;
		winGemImage.rectTransform.DOMove(_gemIconGameObject.transform.position, _animationDuration);
		yield return new WaitForSeconds(_animationDuration);

		// Each arriving gem adds and saves its own value, so the total climbs in steps.
		_gemCount += gemValue;
		_gemsAddedTextMeshProUgui.text = "+" + gemValue;

		if(gemValue < 5)
		{
			AudioController.Instance.PlayGemSoundEffect();
		}
		else
		{
			AudioController.Instance.PlayBigGemSoundEffect();
		}

		UpdateGemCount();

		winGemImage.enabled = false;
		// Like grid gems, win gems are moved back to their starting position while hidden.
		winGemImage.rectTransform.DOMove(originalPositionVector3, 0f);
	}
}
