/*
 * Singleton that plays looping background music and short sound effects through audio sources it
 * adds to its own object. Awake claims the shared instance, adds one dedicated music source and
 * starts the music. Each public Play...SoundEffect method hands its serialized clip to
 * PlayOneShotSoundEffect, which reuses an idle pooled source or grows the pool to at most ten.
 * Music ignores the listener volume, so SetBackgroundMusicVolume sets the music source itself
 * while SetSoundEffectsVolume sets the global listener volume.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public enum AudioClipType
{
    Music,
    SoundEffect
}

[DisallowMultipleComponent]
[RequireComponent(typeof(AudioListener))]
public class AudioController : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; any later copy destroys its own object.
    /// </summary>
    public static AudioController Instance;

    #region Fields

    AudioListener _audioListener;

    AudioSource _backgroundMusicAudioSource;

    [SerializeField]
    AudioClip _backgroundMusic;

    [SerializeField]
    AudioClip _buttonClickSoundEffect;

    [SerializeField]
    AudioClip _bigGemSoundEffect;

    [SerializeField]
    AudioClip _gemSoundEffect;

    [SerializeField]
    AudioClip _hardWinSoundEffect;

    [SerializeField]
    AudioClip _loseSoundEffect;

    [SerializeField]
    AudioClip _missSoundEffect;

    [SerializeField]
    AudioClip _powerupDisappearSoundEffect;

    [SerializeField]
    AudioClip _powerupSoundEffect;

    [SerializeField]
    AudioClip _rightLetterSoundEffect;
    
    [SerializeField]
    AudioClip _throwSoundEffect;

    [SerializeField]
    AudioClip _winSoundEffect;

    [SerializeField]
    AudioClip _wrongLetterSoundEffect;

    /// <summary>
    /// Sound effect sources, grown lazily by PlayOneShotSoundEffect and capped at ten.
    /// </summary>
    readonly List<AudioSource> _soundEffectsAudioSourceList = new List<AudioSource>();

    #endregion

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
            // Returning here keeps a duplicate from adding sources or starting a second music
            // track.
            return;
        }

        _audioListener = GetComponent<AudioListener>();

        // The music source is kept apart from the effect pool, so effects never take it over or
        // interrupt the music.
        _backgroundMusicAudioSource = _audioListener.gameObject.AddComponent<AudioSource>();

        if (IsBackgroundMusicPlaying() == false)
        {
            PlayBackgroundMusic();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    #region Play Music Methods

    public void PlayBackgroundMusic()
    {
        PlayMusic(_backgroundMusic);
    }

    #endregion

    #region Play Sound Effects Methods

    public void PlayButtonClickSoundEffect()
    {
        PlayOneShotSoundEffect(_buttonClickSoundEffect);
    }

    public void PlayBigGemSoundEffect()
    {
        PlayOneShotSoundEffect(_bigGemSoundEffect);
    }

    public void PlayGemSoundEffect()
    {
        PlayOneShotSoundEffect(_gemSoundEffect);
    }

    public void PlayHardWinSoundEffect()
    {
        PlayOneShotSoundEffect(_hardWinSoundEffect);
    }

    public void PlayLoseSoundEffect()
    {
        PlayOneShotSoundEffect(_loseSoundEffect);
    }

    public void PlayMissSoundEffect()
    {
        PlayOneShotSoundEffect(_missSoundEffect);
    }

    public void PlayPowerupDisappearSoundEffect()
    {
        PlayOneShotSoundEffect(_powerupDisappearSoundEffect);
    }

    public void PlayPowerupSoundEffect()
    {
        PlayOneShotSoundEffect(_powerupSoundEffect);
    }

    public void PlayRightLetterEffect()
    {
        PlayOneShotSoundEffect(_rightLetterSoundEffect);
    }

    public void PlayThrowSoundEffect()
    {
        PlayOneShotSoundEffect(_throwSoundEffect);
    }

    public void PlayWinSoundEffect()
    {
        PlayOneShotSoundEffect(_winSoundEffect);
    }

    public void PlayWrongLetterSoundEffect()
    {
        PlayOneShotSoundEffect(_wrongLetterSoundEffect);
    }

    #endregion

    #region Volume Setter Methods

    /**
     * Volume must be from 0 to 1 only. 
     */
    public void SetBackgroundMusicVolume(float volume)
    {
        // ignoreListenerVolume is set by PlayMusic, so this only has an effect once music has been
        // started. The input is curved by raising it to the power e: 0.5 becomes about 0.152,
        // while 0 and 1 stay as they are.
        if (_backgroundMusicAudioSource.ignoreListenerVolume == true)
        {
            float curvedVolume = (float)Math.Pow(volume, Math.E);
            _backgroundMusicAudioSource.volume = curvedVolume;
        }
    }

    /**
     * Volume must be from 0 to 1 only. 
     */
    public void SetSoundEffectsVolume(float volume)
    {
        float curvedVolume = (float)Math.Pow(volume, Math.E);
        // AudioListener.volume is global, so this scales every source that does not ignore
        // listener volume, which here is the effect pool but not the music.
        AudioListener.volume = curvedVolume;
    }

    #endregion

    public bool IsBackgroundMusicPlaying()
    {
        if (_backgroundMusicAudioSource.isPlaying == true)
            return true;
        else
            return false;
    }

    private void PlayMusic(AudioClip playAudioClip)
    {
        // If music is already playing, nothing changes, so a second call neither restarts nor
        // swaps the clip.
        if (_backgroundMusicAudioSource.isPlaying == false)
        {
            _backgroundMusicAudioSource.rolloffMode = AudioRolloffMode.Linear;
            _backgroundMusicAudioSource.loop = true;
            _backgroundMusicAudioSource.clip = playAudioClip;
            _backgroundMusicAudioSource.ignoreListenerVolume = true;
            _backgroundMusicAudioSource.playOnAwake = false;
            _backgroundMusicAudioSource.Play();
        }
    }

    private void PlayOneShotSoundEffect(AudioClip playAudioClip)
    {
        bool IsPlaying = false;

        // The first source that isPlaying reports as idle is reused.
        if (_soundEffectsAudioSourceList.Count > 0)
        {
            for (int i = 0; i < _soundEffectsAudioSourceList.Count; i++)
            {
                if (_soundEffectsAudioSourceList[i].isPlaying == false)
                {
                    _soundEffectsAudioSourceList[i].PlayOneShot(playAudioClip);
                    IsPlaying = true;
                    break;
                }
            }
        }

        // When no source is idle, a new one is added while the pool holds fewer than ten; with ten
        // busy sources the clip is skipped.
        if (IsPlaying == false && _soundEffectsAudioSourceList.Count < 10)
        {
            AudioSource newAudioSource = _audioListener.gameObject.AddComponent<AudioSource>();
            newAudioSource.rolloffMode = AudioRolloffMode.Linear;
            newAudioSource.playOnAwake = false;
            newAudioSource.PlayOneShot(playAudioClip);
            _soundEffectsAudioSourceList.Add(newAudioSource);
        }
    }
}
