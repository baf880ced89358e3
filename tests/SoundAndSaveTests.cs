/*
 * Tests sound settings and stage saves through a play harness. Each test builds a scene with
 * Play.Scene, drives SoundManager, UI buttons and sliders, or GameSave, then checks captured logs
 * or PlayerPrefs. Where a test calls EngineHost.Quit and then sets PlayerPrefs.FilePath, the
 * values asserted afterwards are expected to survive in stored prefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoundAndSaveTests
{
    [Fact]
    public void SoundSettingsShowStoreAndApplyTheVolumes()
    {
        Play.Scene(() =>
        {
            SoundManager.SetMasterVolume(0.8f);
            SoundManager.SetMusicVolume(0.5f);
            SoundManager.SetAmbientVolume(0.3f);
            ShipScene.BuildSound();
        });
        string prefs = PlayerPrefs.FilePath;

        string log = Play.Run(0.1f);
        // Music volume is master times music: 0.8 × 0.5 = 0.4.
        Assert.Contains("AudioSource Music: plays Theme, looping at volume 0.4", log);
        Assert.Contains("AudioSource Waves: volume 0.8", log);
        var ui = Object.FindObjectsByType<MusicButtons>(FindObjectsSortMode.None).Single()
            .GetComponentsInChildren<Transform>(true).ToDictionary(t => t.gameObject.name, t => t.gameObject);
        Assert.Equal(0.8f, ui["MasterSlider"].GetComponent<Slider>().value);
        Assert.Equal(0.3f, ui["AmbientSlider"].GetComponent<Slider>().value);
        // Both music buttons are expected active here while only SoundOn is, so the test pins this
        // exact starting state.
        Assert.True(ui["MusicOn"].activeSelf && ui["MusicOff"].activeSelf);
        Assert.True(ui["SoundOn"].activeSelf && !ui["SoundOff"].activeSelf);

        // Tapping MusicOn plays the tap sound first and only then mutes music.
        log = Play.Capture(ui["MusicOn"].GetComponent<Button>().onClick.Invoke);
        Play.InOrder(log, "Sounds: plays Tap once", "AudioSource Music: volume 0");
        Assert.False(ui["MusicOn"].activeSelf);
        ui["MusicOff"].GetComponent<Button>().onClick.Invoke();
        // Turning music back on sets its volume to 1, not to the earlier 0.5.
        Assert.Equal(1f, SoundManager.GetMusicVolume());
        Assert.True(ui["MusicOn"].activeSelf && !ui["MusicOff"].activeSelf);

        ui["AmbientSlider"].GetComponent<Slider>().value = 0.6f;
        // With music now at 1, master 0.5 gives 0.5 × 1 = 0.5 on the music source.
        Assert.Contains("AudioSource Music: volume 0.5", Play.Capture(() => ui["MasterSlider"].GetComponent<Slider>().value = 0.5f));
        // One-shot sounds are expected to play at the master volume, 0.5.
        Assert.Contains("Sounds: plays CannonFire once at volume 0.5", Play.Capture(() => SoundManager.PlaySound("CannonFire")));

        EngineHost.Quit();
        // After Quit, setting the prefs path again means the asserts below check what was stored,
        // not just what was in memory.
        PlayerPrefs.FilePath = prefs;
        Assert.Equal(0.5f, SoundManager.GetMasterVolume());
        Assert.Equal(0.6f, SoundManager.GetAmbientVolume());
    }

    [Fact]
    public void LosingFocusMutesMasterUntilFocusOrQuit()
    {
        Play.Scene(ShipScene.BuildSound);
        SoundManager.SetMasterVolume(0.7f);

        EngineHost.Focus(false);
        Assert.Equal(0f, SoundManager.GetMasterVolume());
        // A second focus loss while already muted must not overwrite the remembered 0.7 with 0.
        EngineHost.Focus(false);
        EngineHost.Focus(true);
        Assert.Equal(0.7f, SoundManager.GetMasterVolume());

        EngineHost.Focus(false);
        EngineHost.Quit();
        // Quitting while unfocused must still store the remembered master volume rather than the
        // muted 0.
        Assert.Equal(0.7f, SoundManager.GetMasterVolume());
    }

    [Fact]
    public void StageSavesKeepTheBestStarsAndOutliveARestart()
    {
        Play.Scene(() => ShipScene.Add<GameSaveController>(ShipScene.Create("GameSave", Vector3.zero)));
        GameSave save = GameSaveController.Instance.Save;

        save.SetStagePassed(2, 3);
        // A lower score for a stage must not replace the higher star count already saved.
        save.SetStagePassed(2, 1);
        Assert.Equal(3, save.GetStageStarsAmount(2));
        // A negative stage index counts as passed.
        Assert.True(save.IsStagePassed(-1));
        Assert.False(save.IsFirstStagePassed());

        EngineHost.Quit();
        PlayerPrefs.FilePath = PlayerPrefs.FilePath;
        var reloaded = new GameSave();
        Assert.True(reloaded.IsStagePassed(2));
        Assert.Equal(3, reloaded.GetStageStarsAmount(2));
        reloaded.OpenAll();
        Assert.True(reloaded.IsFirstStagePassed());

        reloaded.DeleteSave();
        Assert.False(PlayerPrefs.HasKey(GameVersion.SaveVersionParam + "_" + GameSave.FileName));
    }

    [Fact]
    public void SaveOfAnotherVersionIsReplacedByAFreshOne()
    {
        Play.Scene(() => { });
        // The stored JSON carries save version 0, which is not the current version, so it should
        // be discarded.
        PlayerPrefs.SetString(GameVersion.SaveVersionParam + "_" + GameSave.FileName, "{ 'SaveVersion': 0, 'Stages': [ { 'IsPassed': true } ] }");

        var save = new GameSave();
        // A fresh save holds 40 stages, none passed.
        Assert.Equal(40, save.State.Stages.Count);
        Assert.False(save.IsFirstStagePassed());
        Assert.Equal(GameVersion.SaveVersionParam, save.State.SaveVersion);
    }

    [Fact]
    public void PrefsKeysCarryTheSlot_AndIncreaseIntCountsFromZero()
    {
        Play.Scene(() => { });
        PlayerPrefsWrapper.SetInt("coins", 5);
        PlayerPrefsWrapper.SetString("name", "Ahab");
        // Wrapper keys get the "_save_01" suffix in the underlying prefs.
        Assert.Equal(5, PlayerPrefs.GetInt("coins_save_01"));
        Assert.Equal("Ahab", PlayerPrefs.GetString("name_save_01"));

        PlayerPrefsWrapper.IncreaseInt("coins", 2);
        // Without an amount the increase is 1, and a missing key starts from zero, so "gems"
        // becomes 1.
        PlayerPrefsWrapper.IncreaseInt("gems");
        Assert.Equal(7, PlayerPrefsWrapper.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("gems_save_01"));
    }
}
