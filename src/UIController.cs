/*
 * Runs screen navigation through a stack of UIType values whose top is always mirrored in
 * ActiveUI. Each screen component pushes its own entry in Display and pops it in Hide. Each
 * navigation method checks ActiveUI, hides the current screen and displays the target, so the
 * stack stays balanced. Awake caches every screen, optionally masks the canvas and pushes Display
 * as the base entry. Start then opens the configured first screen, and Escape in Update is routed
 * to UIHide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Sirenix.OdinInspector;

[DisallowMultipleComponent]
public class UIController : MonoBehaviour
{
    /// <summary>
    /// Start maps this choice onto UIMainMenu or UIGame, so only those two screens can open first.
    /// </summary>
    private enum FirstUIType
    {
        MainMenu,
        Game
    }

    /// <summary>
    /// Display is the base entry pushed in Awake. The other values name the screens that the
    /// navigation methods and UIHide branch on.
    /// </summary>
    public enum UIType
    {
        Display,
        DifficultySelect,
        Spin,
        Game,
        MainMenu,
        Options,
        Credits,
        Shop,
        Hats,
        Tops,
        Bottoms,
        Pause,
        GameOver,
        Congratulations,
        SpinTutorial,
        Tutorial,
        Confirm,
        Info
    }

    [SerializeField]
    private bool _enableRectMask = false;
    private Canvas _canvas = null;

    /// <summary>
    /// 
    /// A GameObject that when unintentionally interacted with the UI should hide.
    /// 
    /// </summary>
    [SerializeField]
    private GameObject _uiBackgroundGO = null;
    public GameObject UIBackgroundGO
    {
		get { return _uiBackgroundGO; }
	    private set { _uiBackgroundGO = value; }
    }
    [SerializeField]
	private GameObject _uiMiddlegroundGO = null;
	public GameObject UIMiddlegroundGO
    {
		get { return _uiMiddlegroundGO; }
	    private set { _uiMiddlegroundGO = value; }
    }

    /// <summary>
    /// Odin's ReadOnly shows the current top screen in the inspector without letting it be edited
    /// there.
    /// </summary>
    [ReadOnly]
    [SerializeField]
    private UIType _activeUI;

    /// <summary>
    /// Records the nesting of open screens. The bottom entry is Display, and every later entry
    /// comes from a screen's Display call.
    /// </summary>
    private Stack<UIType> _uiStack = new Stack<UIType>();
	public Stack<UIType> UIStack
    {
		get { return _uiStack; }
	    private set { _uiStack = value; }
    }

    /// <summary>
    /// 
    /// The UI to initially display when lauching the game.
    /// 
    /// </summary>
    [SerializeField]
    private FirstUIType _firstUI = FirstUIType.MainMenu;

	public UIType ActiveUI
    {
		get { return _activeUI; }
	    private set { _activeUI = value; }
    }

	private UIDifficultySelect _uiDifficultySelect = null;
	private UISpin _uiSpin = null;
	private UIGame _uiGame = null;
	private UIMainMenu _uiMainMenu = null;
	private UIOptions _uiOptions = null;
	private UICredits _uiCredits = null;
	private UIShop _uiShop = null;
	private UIHats _uiHats = null;
	private UITops _uiTops = null;
	private UIBottoms _uiBottoms = null;
	private UIPause _uiPause = null;
	private UIGameOver _uiGameOver = null;
	private UICongratulations _uiCongratulations = null;
	private UITutorial _uiTutorial = null;
	private UISpinTutorial _uiSpinTutorial = null;
	private UIConfirm _uiConfirm = null;
	private UIInfo _uiInfo = null;

	/// <summary>
	/// The screen lookups search the whole scene once, so each screen component must exist when
	/// this Awake runs.
	/// </summary>
	private void Awake()
    {
		_canvas = GetComponentInChildren<Canvas>();
		// Binds the canvas to the main camera.
		_canvas.worldCamera = Camera.main;

		_uiDifficultySelect = FindObjectOfType<UIDifficultySelect>();
		_uiSpin = FindObjectOfType<UISpin>();
		_uiGame = FindObjectOfType<UIGame>();
		_uiMainMenu = FindObjectOfType<UIMainMenu>();
		_uiOptions = FindObjectOfType<UIOptions>();
		_uiCredits = FindObjectOfType<UICredits>();
		_uiShop = FindObjectOfType<UIShop>();
		_uiHats = FindObjectOfType<UIHats>();
		_uiTops = FindObjectOfType<UITops>();
		_uiBottoms = FindObjectOfType<UIBottoms>();
		_uiPause = FindObjectOfType<UIPause>();
		_uiGameOver = FindObjectOfType<UIGameOver>();
		_uiCongratulations = FindObjectOfType<UICongratulations>();
		_uiTutorial = FindObjectOfType<UITutorial>();
		_uiSpinTutorial = FindObjectOfType<UISpinTutorial>();
		_uiConfirm = FindObjectOfType<UIConfirm>();
		_uiInfo = FindObjectOfType<UIInfo>();

		// If a RectMask2D is already on the canvas it is re-enabled rather than added a second
		// time.
		if (_enableRectMask) {
			if (_canvas.GetComponent<RectMask2D>() == null) {
				_canvas.gameObject.AddComponent<RectMask2D>();
			} else {
				_canvas.GetComponent<RectMask2D>().enabled = true;
			}
		}

        // Display stays at the bottom, so popping the first real screen still leaves an entry for
        // PopUI to Peek at.
        PushUI(UIType.Display);
    }

    /// <summary>
    /// Start runs after every Awake, so all screen lookups are cached before the first screen
    /// opens.
    /// </summary>
    private void Start()
    {
    	if (SaveGameController.Instance.Hacked) {
    		_uiInfo.Hacked();
    	}

        // ActiveUI is still Display at this point, so UIMainMenu and UIGame take their Display
        // branch, which shows the target without hiding anything.
        switch (_firstUI)
        {
            case FirstUIType.MainMenu:
                UIMainMenu();
                break;
            case FirstUIType.Game:
                UIGame();
                break;
        }
    }

    private void Update()
    {
    	// If the player presses the ESCAPE key, it is a shortcut for the return button active in the UI.
        if (Input.GetKeyDown(KeyCode.Escape))
        {	
        	// Escape does nothing on iPhone, with a hacked save, or while the Confirm dialog is on
        	// top.
        	if (Application.platform == RuntimePlatform.IPhonePlayer) {
        		return;
        	}

    		if (SaveGameController.Instance.Hacked) {
    			return;
    		}

        	if (_activeUI == UIType.Confirm) {
        		return;
        	}

            UIHide();
        }
    }

    /// <summary>
    /// Screens call this from their Display methods, so ActiveUI changes as soon as a screen opens.
    /// </summary>
    public void PushUI(UIType activeUI)
    {
        UIStack.Push(activeUI);
        ActiveUI = activeUI;
    }

    /// <summary>
    /// Requires a matching earlier push. Popping [Display, MainMenu] leaves Display active, but
    /// popping the lone Display would leave Stack.Peek an empty stack, which throws
    /// InvalidOperationException.
    /// </summary>
    public void PopUI()
    {
        UIStack.Pop();
        ActiveUI = UIStack.Peek();
    }

    /// <summary>
    /// Every navigation method plays the click, checks ActiveUI, hides the current screen and then
    /// shows the target. Hiding must come first because Hide pops and Display pushes; in the
    /// reverse order the pop would remove the screen just pushed. An origin without a branch only
    /// logs.
    /// </summary>
    public void UIDifficultySelect()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();

        if (_activeUI == UIType.Game)
        {
            _uiGame.Hide(false);
            _uiDifficultySelect.Display(false);
        }
        else if (_activeUI == UIType.MainMenu)
        {
            _uiMainMenu.Hide(false);
            _uiDifficultySelect.Display(false);
        }
        else if (_activeUI == UIType.GameOver)
        {
            // GameOver is closed with true so its extra animation layer goes too, while the next
            // screen opens with false.
            _uiGameOver.Hide(true);
            _uiDifficultySelect.Display(false);
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }

    public void UISpin()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();

        if (_activeUI == UIType.DifficultySelect)
        {
            _uiDifficultySelect.Hide(false);
            _uiSpin.Display(false);
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }

    public void UIGame()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();

        // From the bare Display state there is nothing to hide, so the game screen is only shown.
        if (_activeUI == UIType.Display)
        {
    		_uiGame.Display(false);
        }
        else if (_activeUI == UIType.MainMenu)
        {
            _uiMainMenu.Hide(false);
            _uiGame.Display(false);
        }
        else if (_activeUI == UIType.GameOver)
        {
            _uiGameOver.Hide(true);
            _uiGame.Display(false);
        }
        else if (_activeUI == UIType.DifficultySelect)
        {
            _uiDifficultySelect.Hide(false);
            _uiGame.Display(false);
        } 
        else if (_activeUI == UIType.Spin)
        {
            _uiSpin.Hide(false);
            _uiGame.Display(false);
        } 
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }

    public void UIMainMenu()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();

        if (_activeUI == UIType.Display)
        {
    		_uiMainMenu.Display(false);
        }
        else if (_activeUI == UIType.Options)
        {
            _uiOptions.Hide(false);
            _uiMainMenu.Display(false);
        }
        else if (_activeUI == UIType.DifficultySelect)
        {
            _uiDifficultySelect.Hide(false);
            _uiMainMenu.Display(false);
        }
        else if (_activeUI == UIType.Spin)
        {
            _uiSpin.Hide(false);
            _uiMainMenu.Display(false);
        }
        else if (_activeUI == UIType.Pause)
        {
            // UIHide runs its Pause branch first, so the pause overlay closes before the game
            // screen under it is hidden and the main menu is shown.
            UIHide();
            _uiGame.Hide(false);
            _uiMainMenu.Display(false);
        } 
		else if (_activeUI == UIType.Game)
        {
            _uiGame.Hide(false);
            _uiMainMenu.Display(false);
        }
		else if (_activeUI == UIType.GameOver)
        {
            _uiGameOver.Hide(true);
            _uiMainMenu.Display(false);
        }
		else if (_activeUI == UIType.Congratulations)
		{
			_uiCongratulations.Hide(true);
			_uiMainMenu.Display(false);
		}
		else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }
    
    public void UIOptions()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();

        if (_activeUI == UIType.MainMenu)
        {
            _uiMainMenu.Hide(false);
            _uiOptions.Display(false);
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }

    public void UICredits()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();

        if (_activeUI == UIType.MainMenu)
        {
            _uiMainMenu.Hide(false);
            _uiCredits.Display(false);
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }

    public void UIShop()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();

        // The shop is reachable from the main menu and back from each of its three sub-pages.
        if (_activeUI == UIType.MainMenu)
        {
            _uiMainMenu.Hide(false);
            _uiShop.Display(false);
        }
        else if (_activeUI == UIType.Hats)
        {
            _uiHats.Hide(false);
            _uiShop.Display(false);
        }
        else if (_activeUI == UIType.Tops)
        {
            _uiTops.Hide(false);
            _uiShop.Display(false);
        }
        else if (_activeUI == UIType.Bottoms)
        {
            _uiBottoms.Hide(false);
            _uiShop.Display(false);
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }

    public void UIHats()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();

        if (_activeUI == UIType.Shop)
        {
            _uiShop.Hide(false);
            _uiHats.Display(false);
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }

    public void UITops()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();

        if (_activeUI == UIType.Shop)
        {
            _uiShop.Hide(false);
            _uiTops.Display(false);
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }

    public void UIBottoms()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();

        if (_activeUI == UIType.Shop)
        {
            _uiShop.Hide(false);
            _uiBottoms.Display(false);
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }
    public void UIPause()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();

        // Pause opens on top of the game without hiding it; Tutorial, SpinTutorial, Confirm and
        // Info do the same over their allowed screens.
        if (_activeUI == UIType.Game)
        {
            _uiPause.Display(true);
        }
        else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }

    public void UIGameOver()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();

        // Game over is reached either from play or from the congratulations screen.
        if (_activeUI == UIType.Game)
        {
            _uiGame.Hide(false);
            _uiGameOver.Display(true);
        }
		else if (_activeUI == UIType.Congratulations)
		{
			_uiCongratulations.Hide(true);
			_uiGameOver.Display(true);
		}
		else
        {
            Debug.Log("The display for this UI is not implemented yet...");
        }
    }

	public void UICongratulations()
	{
		AudioController.Instance.PlayButtonClickSoundEffect();

		if (_activeUI == UIType.Game) 
		{
			_uiGame.Hide(false);
			_uiCongratulations.Display(true);
		} 
		else 
		{
			Debug.Log("The display for this UI is not implemented yet...");
		}
	}

	public void UITutorial()
	{
		AudioController.Instance.PlayButtonClickSoundEffect();

		if (_activeUI == UIType.Game) 
		{
			_uiTutorial.Display(true);
		} 
		else 
		{
			Debug.Log("The display for this UI is not implemented yet...");
		}
	}

	public void UISpinTutorial()
	{
		AudioController.Instance.PlayButtonClickSoundEffect();

		if (_activeUI == UIType.Spin) 
		{
			_uiSpinTutorial.Display(true);
		} 
		else 
		{
			Debug.Log("The display for this UI is not implemented yet...");
		}
	}
    
	public void UIConfirm()
	{
		AudioController.Instance.PlayButtonClickSoundEffect();

		// All five allowed origins run the same call; any other screen, including Pause, only
		// logs.
		if (_activeUI == UIType.Game) 
		{
			_uiConfirm.Display(true);
		} 
		else if (_activeUI == UIType.MainMenu)
		{
			_uiConfirm.Display(true);
		}
		else if (_activeUI == UIType.Options)
		{
			_uiConfirm.Display(true);
		}
		else if (_activeUI == UIType.Credits)
		{
			_uiConfirm.Display(true);
		}
		else if (_activeUI == UIType.Shop)
		{
			_uiConfirm.Display(true);
		}
		else 
		{
			Debug.Log("The display for this UI is not implemented yet...");
		}
	}

	public void UIInfo()
	{
		AudioController.Instance.PlayButtonClickSoundEffect();

		// Info is allowed on nine states, including the bare Display state before any screen
		// opens.
		if (_activeUI == UIType.Display) 
		{
			_uiInfo.Display(true);
		} 
		else if (_activeUI == UIType.Game) 
		{
			_uiInfo.Display(true);
		} 
		else if (_activeUI == UIType.MainMenu) 
		{
			_uiInfo.Display(true);
		} 
		else if (_activeUI == UIType.Options) 
		{
			_uiInfo.Display(true);
		}
		else if (_activeUI == UIType.Credits) 
		{
			_uiInfo.Display(true);
		}
		else if (_activeUI == UIType.Shop) 
		{
			_uiInfo.Display(true);
		}
		else if (_activeUI == UIType.Hats) 
		{
			_uiInfo.Display(true);
		}
		else if (_activeUI == UIType.Tops) 
		{
			_uiInfo.Display(true);
		}
		else if (_activeUI == UIType.Bottoms) 
		{
			_uiInfo.Display(true);
		}
		else 
		{
			Debug.Log("The display for this UI is not implemented yet...");
		}
	}

    /// <summary>
    /// Maps each screen to its back action. Shop sub-pages return to Shop, and Options, Credits,
    /// Shop, GameOver and Congratulations return to the main menu. Overlays just close, and back on
    /// the main menu calls QuitApplication on the confirm screen.
    /// </summary>
    public void UIHide()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();

        if (_activeUI == UIType.DifficultySelect)
        {
            // Back from difficulty select hides it, which resumes the game, and displays Game.
            _uiDifficultySelect.Hide(false);
            _uiGame.Display(false);
        }
        else if (_activeUI == UIType.Spin)
        {
            _uiPause.Display(false);
        }
        else if (_activeUI == UIType.Game)
        {
            // Back during play opens the pause overlay instead of leaving the game.
            _uiPause.Display(true);
        }
        else if (_activeUI == UIType.MainMenu)
        {
        	_uiConfirm.QuitApplication();
        }
		else if (_activeUI == UIType.Options)
        {
        	_uiOptions.Hide(false);
            _uiMainMenu.Display(false);
        }
        else if (_activeUI == UIType.Credits)
        {
            _uiCredits.Hide(false);
            _uiMainMenu.Display(false);
        }
		else if (_activeUI == UIType.Shop)
        {
            _uiShop.Hide(false);
            _uiMainMenu.Display(false);
        }
        else if (_activeUI == UIType.Hats)
        {
            _uiHats.Hide(false);
            _uiShop.Display(false);
        }
        else if (_activeUI == UIType.Tops)
        {
            _uiTops.Hide(false);
            _uiShop.Display(false);
        }
        else if (_activeUI == UIType.Bottoms)
        {
            _uiBottoms.Hide(false);
            _uiShop.Display(false);
        }
        else if (_activeUI == UIType.Pause)
        {
            _uiPause.Hide(true);
        }
		else if (_activeUI == UIType.GameOver)
        {
            _uiGameOver.Hide(true);
            _uiMainMenu.Display(false);
        }
		else if (_activeUI == UIType.Congratulations)
		{
			_uiCongratulations.Hide(true);
			_uiMainMenu.Display(false);
		}
        else if (_activeUI == UIType.Tutorial) 
		{
			_uiTutorial.Hide(true);
		}
        else if (_activeUI == UIType.SpinTutorial) 
		{
			_uiSpinTutorial.Hide(true);
		}
		else if (_activeUI == UIType.Confirm) 
		{
			_uiConfirm.Hide(true);
		}
    	else if (_activeUI == UIType.Info) 
		{
			_uiInfo.Hide(true);
		}
        else
        {
            // Reached for Display and for any state without a branch above.
            Debug.Log("The hide for this UI is not implemented yet...");
        }
    }

    /// <summary>
    /// 
    /// When transitioning to another UI that completely occupies the screen
    /// and to display that UI, it is easier to temporarily disable UI
    /// button listeners rather than ensuring that all of the UIController
    /// methods have the code that it is currently exiting.
    /// 
    /// </summary>
    public void RemoveUIBackgroundButtonListeners()
    {
    	// Turning off the Button components leaves their listeners registered but stops them
    	// receiving clicks.
    	_uiBackgroundGO.GetComponent<Button>().enabled = false;
    	_uiMiddlegroundGO.GetComponent<Button>().enabled = false;
    }
}
