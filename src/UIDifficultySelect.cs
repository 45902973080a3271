/*
 * Runs the difficulty-choice screen. Display refreshes which difficulty buttons are visible from
 * the save data, shows the banner ad, pushes DifficultySelect and pauses the game; Hide undoes the
 * push and pause. A difficulty button stores the choice in CurrentDifficulty, asks UIController to
 * move to the Spin screen and then rebuilds the Dictionary. UICongratulations later reads
 * CurrentDifficulty.
 */
using System.Collections.Generic;
using UnityEngine;

[DisallowMultipleComponent]
public class UIDifficultySelect : MonoBehaviour
{
    public enum Difficulty
    {
        Easy,
        Medium,
        Hard
    }

    [SerializeField]
    private GameObject _mediumDifficultyButtonGameObject = null;

    [SerializeField]
    private GameObject _hardDifficultyButtonGameObject = null;

    private UIController _uiController = null;
    private UIAnimator _uiAnimator = null;
    private Difficulty _currentDifficulty;
    public Difficulty CurrentDifficulty
    {
        get { return _currentDifficulty; }
        private set { _currentDifficulty = value; }
    }

    /// <summary>
    /// Scene component found in Awake; its BuildDictionary runs after every difficulty choice.
    /// </summary>
    private Dictionary _dictionary = null;

	private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>();

        _dictionary = FindObjectOfType<Dictionary>();
    }

	private void Start()
    {
	}

    public void Display(bool displayUIBackground)
    {
    	if (displayUIBackground) {
    		_uiAnimator.DisplayBackgroundAnimation();
    	}

        _uiAnimator.DisplayAnimation();
    	// Button visibility is recomputed on every opening, so a difficulty newly beaten shows up
    	// the next time this screen opens.
    	UpdateDifficultyOptions();
        AdController.Instance.DisplayBanner();
        _uiController.PushUI(UIController.UIType.DifficultySelect);
        GameController.Instance.PauseGame();
    }

    public void Hide(bool hideUIBackground)
    {
    	if (hideUIBackground) {
    		_uiAnimator.HideBackgroundAnimation();
    	}
	
        _uiAnimator.HideAnimation();
        _uiController.PopUI();
        GameController.Instance.ResumeGame();
    }

    public void DisplayUIDifficultySelect()
    {
        // Forwards only during play; from any other screen the call has no effect.
        if (_uiController.ActiveUI == UIController.UIType.Game)
        {
            _uiController.UIDifficultySelect();
        }
    }

    public void SetDifficultyEasy()
    {
        // The difficulty is stored first, so the Spin switch and the rebuild both run with the new
        // value. UISpin acts only while DifficultySelect is active.
        _currentDifficulty = Difficulty.Easy;
        _uiController.UISpin();
        _dictionary.BuildDictionary();
    }

    public void SetDifficultyMedium()
    {
        _currentDifficulty = Difficulty.Medium;
        _uiController.UISpin();
        _dictionary.BuildDictionary();
    }

    public void SetDifficultyHard()
    {
        _currentDifficulty = Difficulty.Hard;
        _uiController.UISpin();
        _dictionary.BuildDictionary();
    }

    public void CloseToMainMenu()
    {
        _uiController.UIMainMenu();
    }

    /// <summary>
    ///
    /// This really doesn't need to be its own method
    /// It was saved in case other aspects changed and needing this abstraction.
    ///
    /// </summary>
    public void UpdateDifficultyOptions()
    {
    	// The two checks are independent. With EasyBeaten false and MediumBeaten true, the hard
    	// button shows while the medium button stays hidden.
    	if (SaveGameController.Instance.SaveGameData.EasyBeaten) {
            _mediumDifficultyButtonGameObject.SetActive(true);
    	} else {
            _mediumDifficultyButtonGameObject.SetActive(false);
    	}
    	if (SaveGameController.Instance.SaveGameData.MediumBeaten) {
            _hardDifficultyButtonGameObject.SetActive(true);
    	} else {
            _hardDifficultyButtonGameObject.SetActive(false);
    	}
    }
}
