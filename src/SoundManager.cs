/*
 * Music goes to a looping AudioSource and effects go to a second, non-looping one; Awake adds both
 * to this object after the Singleton base has claimed the instance. Each play call swaps its
 * source's clip and starts it, so only one music track and one effect sound at a time. The volume
 * setters keep the level in a field, apply it to the source and raise a JBEvent with it.
 */
using UnityEngine;
using FENRIREL.JB.Events;

/// <summary>
/// Plays the music and the sound effects on two sources with the clips the scene gives.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    public AudioClip mainMenuBg;
    public AudioClip storyBgPartA;
    public AudioClip gameplayBg1;
    public AudioClip buttonClickSfx;
    public AudioClip nukeAttackSfx;

    private AudioSource musicSource;
    private AudioSource sfxSource;

    // Read by the pause menu's sliders.
    public float musicvolume = 1f;
    public float sfxvolume = 1f;

    protected override void Awake()
    {
        base.Awake();
        if (musicSource == null)
        {
            musicSource = gameObject.AddComponent<AudioSource>();
            musicSource.loop = true;
        }
        if (sfxSource == null)
        {
            sfxSource = gameObject.AddComponent<AudioSource>();
        }
    }

    public void PlayMainMenuBg()
    {
        PlayMusic(mainMenuBg);
    }

    public void PlayStoryBgPartA()
    {
        PlayMusic(storyBgPartA);
    }

    public void PlayGameplayBg1()
    {
        PlayMusic(gameplayBg1);
    }

    public void PlayButtonClickSFX()
    {
        PlaySFX(buttonClickSfx);
    }

    public void PlayNukeAttackSFX()
    {
        PlaySFX(nukeAttackSfx);
    }

    /// <summary>
    /// Replaces the effect source's clip, so an effect that is still playing stops when the next
    /// one starts.
    /// </summary>
    public void PlaySFX(AudioClip clip)
    {
        sfxSource.clip = clip;
        sfxSource.Play();
    }

    public void StopSFX()
    {
        sfxSource.Stop();
    }

    public void SetMusicVolume(float volume)
    {
        musicvolume = volume;
        musicSource.volume = volume;
        JBEvent.OnMusicVolumeChanged(volume);
    }

    public void SetSfxVolume(float volume)
    {
        sfxvolume = volume;
        sfxSource.volume = volume;
        JBEvent.OnSfxVolumeChanged(volume);
    }

    /// <summary>
    /// Play restarts the track from its start, even when the same clip is already playing.
    /// </summary>
    private void PlayMusic(AudioClip clip)
    {
        musicSource.clip = clip;
        musicSource.Play();
    }
}
