using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each power-up disappears after its lifetime unless the player activates it first.
/// </summary>
[DisallowMultipleComponent]
public class SlowDownPowerUp : MonoBehaviour
{
	[SerializeField]
	private float _timeScaleModifier;

	[SerializeField]
	private float _timeModificationTime;

	[SerializeField]
	private float _lifetime;

	private void Awake()
	{
		StartCoroutine(KillAfterLifetime());
	}

	private void Start()
	{
		
	}

	public IEnumerator KillAfterLifetime()
	{
		// Realtime wait so the lifetime does not stretch while time is slowed or paused.
		yield return new WaitForSecondsRealtime(_lifetime);
		AudioController.Instance.PlayPowerupDisappearSoundEffect();
		Destroy(gameObject);
	}

	public void ActivatePowerup()
	{
		// The time-scale coroutine runs on the GameController, which lives on after this object is
		// destroyed, so timeScale is put back to 1.
		GameController.Instance.StartCoroutine(ModifyTimeScale());
		AudioController.Instance.PlayPowerupSoundEffect();
		Destroy(gameObject);
	}

	public IEnumerator ModifyTimeScale()
	{
		Time.timeScale = _timeScaleModifier;
		yield return new WaitForSecondsRealtime(_timeModificationTime);
		Time.timeScale = 1f;
	}
}
