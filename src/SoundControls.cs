/*
 * Small Unity components that tie scene objects to SoundManager: sliders and audio sources read
 * volumes at Start, and two button pairs switch music or sound volume between 0 and 1 while
 * showing the button that matches the current state. One component starts a named music track, and
 * another mutes master volume while the application is out of focus and restores it afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmbientSliderInit : MonoBehaviour
{
    private void Start()
    {
        gameObject.GetComponent<Slider>().value = SoundManager.GetAmbientVolume();
    }
}
public class AudioSourceVolume : MonoBehaviour
{
    private void Start()
    {
        AudioSource audioSource = GetComponent<AudioSource>();
        if (audioSource != null)
        {
            // Volumes multiply, so sound 0.5 and master 0.8 give 0.4; they are read once at Start,
            // so later changes are not applied.
            audioSource.volume = SoundManager.GetSoundVolume() * SoundManager.GetMasterVolume();
        }
    }
}

public class DisableSoundsOnUnfocus : MonoBehaviour
{
    /// <summary>
    /// Static, so the saved volume and flag are shared by every instance of this component.
    /// </summary>
    private static float _oldVolume = 0;
    private static bool _isSaved = false;

    private void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            float cur_volume = SoundManager.GetMasterVolume();
            // The flag stops a second unfocus from overwriting the saved volume with 0; a volume
            // already at 0 is left unsaved.
            if (cur_volume > 0 && !_isSaved)
            {
                _isSaved = true;
                _oldVolume = cur_volume;
                SoundManager.SetMasterVolume(0);
            }
        }
        else
        {
            if (_isSaved)
            {
                _isSaved = false;
                SoundManager.SetMasterVolume(_oldVolume);
            }
        }
    }

    private void OnApplicationQuit()
    {
        if (_isSaved)
        {
            _isSaved = false;
            // Restores the saved master volume if the application quits while unfocused.
            SoundManager.SetMasterVolume(_oldVolume);
        }
    }
}


public class MasterSliderInit : MonoBehaviour
{
    private void Start()
    {
        gameObject.GetComponent<Slider>().value = SoundManager.GetMasterVolume();
    }
}

public class MusicButtons : MonoBehaviour
{
    [SerializeField] private Button _buttonOn;
    [SerializeField] private Button _buttonOff;
    private void Start()
    {
        float volume = SoundManager.GetMusicVolume();
        // The on button mutes and the off button unmutes; a volume of 0.5 shows both at first.
        _buttonOn.gameObject.SetActive(volume > 0);
        _buttonOff.gameObject.SetActive(volume < 1);

        _buttonOn.onClick.AddListener(ButtonOnClick);
        _buttonOff.onClick.AddListener(ButtonOffClick);

        void ButtonOnClick()
        {
            SoundManager.PlaySound("Tap");
            SoundManager.SetMusicVolume(0);
            _buttonOn.gameObject.SetActive(false);
            _buttonOff.gameObject.SetActive(true);
        }

        void ButtonOffClick()
        {
            SoundManager.SetMusicVolume(1);
            _buttonOn.gameObject.SetActive(true);
            _buttonOff.gameObject.SetActive(false);
        }
    }
}

public class PlayMusicOnStart : MonoBehaviour
{
    [SerializeField] private string _musicName;

    private void Start()
    {
        SoundManager.PlayMusic(_musicName);
    }
}


public class SoundButtons : MonoBehaviour
{
    [SerializeField] private Button _buttonOn;
    [SerializeField] private Button _buttonOff;
    private void Start()
    {
        float volume = SoundManager.GetSoundVolume();
        _buttonOn.gameObject.SetActive(volume > 0);
        _buttonOff.gameObject.SetActive(volume < 1);

        _buttonOn.onClick.AddListener(ButtonOnClick);
        _buttonOff.onClick.AddListener(ButtonOffClick);

        void ButtonOnClick()
        {
            // The tap sound is played before the volume drops to 0; unmuting plays none.
            SoundManager.PlaySound("Tap");
            SoundManager.SetSoundVolume(0);
            _buttonOn.gameObject.SetActive(false);
            _buttonOff.gameObject.SetActive(true);
        }

        void ButtonOffClick()
        {
            SoundManager.SetSoundVolume(1);
            _buttonOn.gameObject.SetActive(true);
            _buttonOff.gameObject.SetActive(false);
        }
    }
}
