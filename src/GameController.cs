/*
 * Keeps one scene-persistent instance that applies frame-rate and multi-touch settings at Start.
 * It also offers game-wide services: a play counter, pausing through Time.timeScale, vibration
 * gated by the saved VibrateOn setting, and a camera shake limited to one at a time.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using DG.Tweening;

[DisallowMultipleComponent]
public class GameController : MonoBehaviour
{
	#region Singleton
	public static GameController Instance;
	#endregion

	#region Variables

	[SerializeField]
	private int _playGameCounter;
	public int PlayGameCounter
	{
		get { return _playGameCounter; }
		private set { _playGameCounter = value; }
	}

	private bool _shakingCamera;

	public enum TargetFrameRateType
	{
		Uncapped,
		ThirtyFramesPerSecond,
		SixtyFramesPerSecond
	}

	[TitleGroup("General Game Info")]
	[SerializeField]
	private TargetFrameRateType _targetFrameRate = TargetFrameRateType.SixtyFramesPerSecond;

	[SerializeField]
	private bool _multiTouchEnabled = true;
	#endregion

	private void Awake()
	{
		// The first instance survives scene loads, and any later copy destroys its own GameObject.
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
	}

	private void Start()
	{
		// Unity ignores targetFrameRate while vSyncCount is above 0, so 30 fps relies on syncing
		// to every second refresh. 60 fps turns vSync off and uses the cap, and Uncapped changes
		// neither setting.
		if (_targetFrameRate == TargetFrameRateType.ThirtyFramesPerSecond)
		{
			Application.targetFrameRate = 30;
			QualitySettings.vSyncCount = 2;
		}
		else if (_targetFrameRate == TargetFrameRateType.SixtyFramesPerSecond)
		{
			Application.targetFrameRate = 60;
			QualitySettings.vSyncCount = 0;
		}

		Input.multiTouchEnabled = _multiTouchEnabled;
	}

	public void IncrementPlayGameCounter()
	{
		_playGameCounter++;
	}

	public void PauseGame()
	{
		Time.timeScale = 0f;
	}

	public void ResumeGame()
	{
		Time.timeScale = 1f;
	}

	public void Vibrate()
	{
		if (SaveGameController.Instance.SaveGameData.VibrateOn)
		{
			Handheld.Vibrate();
		}
	}

	public void ShakeCamera(float duration, float strength, int vibrato, float randomness)
	{
		if (_shakingCamera)
		{
			return;
		}

		// Only DoneShaking, on tween completion, clears this flag, so calls made during a shake
		// are dropped rather than queued.
		_shakingCamera = true;
		Camera.main.DOShakePosition(duration, strength, vibrato, randomness).OnComplete(DoneShaking);
	}

	private void DoneShaking()
	{
		_shakingCamera = false;
	}
}
