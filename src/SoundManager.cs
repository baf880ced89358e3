/*
 * Plays named clips through the singleton's two audio sources behind static methods. The four
 * volumes are stored through PlayerPrefsWrapper with a default of 1. The effective volume is the
 * category volume times the master volume. Sound volume is applied at each PlaySound, music volume
 * whenever music, master or the track changes, and ambient volume is only stored here.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays clips by name; the volumes are kept in prefs, so they work without an instance.
/// </summary>
public class SoundManager : SingletonMonobehaviour<SoundManager>
{
    private const string MasterVolumeKey = "MasterVolume";
    private const string MusicVolumeKey = "MusicVolume";
    private const string SoundVolumeKey = "SoundVolume";
    private const string AmbientVolumeKey = "AmbientVolume";

    [SerializeField] private AudioSource _soundSource;
    [SerializeField] private AudioSource _musicSource;
    [SerializeField] private List<AudioClip> _clips;

    public static void PlaySound(string soundName)
    {
        if (!TryGetClip(soundName, out AudioClip clip))
            return;

        // The volume is recomputed before every one-shot, so a sound volume of 0.5 with a master
        // of 0.8 plays at 0.4.
        Instance._soundSource.volume = GetSoundVolume() * GetMasterVolume();
        Instance._soundSource.PlayOneShot(clip);
    }

    public static void PlayMusic(string musicName)
    {
        if (!TryGetClip(musicName, out AudioClip clip))
            return;

        Instance._musicSource.clip = clip;
        Instance._musicSource.loop = true;
        // The volume is applied before Play, so the track starts at the stored level.
        ApplyMusicVolume();
        Instance._musicSource.Play();
    }

    public static float GetMasterVolume() => PlayerPrefsWrapper.GetFloat(MasterVolumeKey, 1f);
    public static float GetMusicVolume() => PlayerPrefsWrapper.GetFloat(MusicVolumeKey, 1f);
    public static float GetSoundVolume() => PlayerPrefsWrapper.GetFloat(SoundVolumeKey, 1f);
    public static float GetAmbientVolume() => PlayerPrefsWrapper.GetFloat(AmbientVolumeKey, 1f);

    public static void SetMasterVolume(float volume)
    {
        StoreVolume(MasterVolumeKey, volume);
        // A master change reaches the music at once, while sounds pick it up at the next
        // PlaySound.
        ApplyMusicVolume();
    }

    public static void SetMusicVolume(float volume)
    {
        StoreVolume(MusicVolumeKey, volume);
        ApplyMusicVolume();
    }

    public static void SetSoundVolume(float volume) => StoreVolume(SoundVolumeKey, volume);

    public static void SetAmbientVolume(float volume) => StoreVolume(AmbientVolumeKey, volume);

    private static void StoreVolume(string key, float volume)
    {
        PlayerPrefsWrapper.SetFloat(key, volume);
        // Every change is saved straight away, so each slider movement writes the prefs.
        PlayerPrefsWrapper.Save();
    }

    private static void ApplyMusicVolume()
    {
        // Without an instance the value is only stored and is applied on the next PlayMusic.
        if (Instance != null)
            Instance._musicSource.volume = GetMusicVolume() * GetMasterVolume();
    }

    private static bool TryGetClip(string clipName, out AudioClip clip)
    {
        // With no instance, or no clip of that name, the result is null and a warning is logged.
        // With duplicate names the first clip wins.
        clip = Instance != null ? Instance._clips.FirstOrDefault(c => c.name == clipName) : null;
        if (clip == null)
            Debug.LogWarning($"SoundManager: no clip '{clipName}' to play.");
        return clip != null;
    }
}
