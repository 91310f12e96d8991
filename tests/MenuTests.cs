/*
 * Drives the menu and level scenes through scripted steps and checks animator states, scene loads,
 * quitting, the options controls and mixer volumes. Each test starts a scene with Scenes.Start
 * before stepping. Display must run before Level01 starts, because the options dropdown is built
 * from the screen modes present when the scene starts.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Program;

public class MenuTests
{
    private static Animator MenuAnimator => MenuScene.menu.menuAnimator;
    private static TMP_Dropdown Resolutions => LevelScene.options._resolutionDropdown;

    /// <summary>
    /// Offers three modes in which 1280x720 appears twice at different refresh rates, then makes
    /// the given size current; the options test expects each size only once, so the dropdown gets
    /// two entries.
    /// </summary>
    private static void Display(int width, int height)
    {
        Resolution Mode(int w, int h, int refreshRate) => new Resolution { width = w, height = h, refreshRate = refreshRate };
        Screen.resolutions = new[] { Mode(1280, 720, 60), Mode(1280, 720, 144), Mode(1920, 1080, 60) };
        Screen.SetResolution(width, height, true);
    }

    [Fact]
    public void MenuPlaysItsClipsLoadsTheLevelASecondAfterStartGameAndQuits()
    {
        Scenes.Start("Menu");
        Step("1");
        Assert.Equal("StartIdle", MenuAnimator.playedState);
        Step("1 Jump");
        Assert.Equal("Start", MenuAnimator.playedState);
        Step("1 ShowOptions");
        Assert.Equal("MenuOption", MenuAnimator.playedState);
        Step("1 HideOptions");
        Assert.Equal("MenuOptionBack", MenuAnimator.playedState);

        // Going by the walking speeds in the player tests, a step lasts 0.02 s. So 45 steps is 0.9
        // s and the scene must still be Menu, while 10 more pass the one-second mark and Level01
        // is active.
        Step("45 StartGame");
        Assert.Equal("BlackScreen", MenuAnimator.playedState);
        Assert.Equal("GoToPlayer", MenuScene.menu.cameraAnimator.playedState);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Step("10");
        Assert.Equal("Level01", SceneManager.GetActiveScene().name);

        Scenes.Start("Menu");
        Step("1 QuitGame");
        Assert.True(Host.quit);
    }

    [Fact]
    public void OnlyTheFirstKeyPlaysStart()
    {
        Scenes.Start("Menu");
        Step("1 Jump");
        Step("1 ShowOptions");
        // Fire1 arrives after the first key has already played Start, so it must not replay Start
        // and the state stays MenuOption.
        Step("1 Fire1");
        Assert.Equal("MenuOption", MenuAnimator.playedState);
    }

    [Fact]
    public void OptionsDriveSensitivityInvertYFullscreenAndTheResolutionListedOncePerSize()
    {
        Display(1920, 1080);
        Scenes.Start("Level01");
        Step("1");
        Assert.Equal(100, LevelScene.options.slider.value);
        // The two 1280x720 modes collapse into one entry, and the current 1920x1080 is the second
        // size, so the dropdown starts at index 1.
        Assert.Equal(new[] { "1280x720", "1920x1080" }, Resolutions.options);
        Assert.Equal(1, Resolutions.value);

        // The option changes are applied in a single step, and each is read back from the look
        // component and the screen.
        Step("1 sensitivity=150 invertY=on fullscreen=off");
        Assert.Equal(150, LevelScene.look.sensibility);
        Assert.True(LevelScene.look.inverseY);
        Assert.False(Screen.fullScreen);
        Step("1 resolution=0");
        Assert.Equal(1280, Screen.width);
        Assert.Equal(720, Screen.height);
    }

    [Fact]
    public void ResolutionSelectsTheFirstWhenTheCurrentSizeIsNotListed()
    {
        // 800x600 is not among the offered modes, so no entry matches the current size.
        Display(800, 600);
        Scenes.Start("Level01");
        Step("1");
        Assert.Equal(0, Resolutions.value);
    }

    [Fact]
    public void VolumeSlidersSetTheMixersMusicAndAmbiantVolume()
    {
        Scenes.Start("Menu");
        Step("1 music=-20 ambiant=-7.5");
        // GetFloat returns true only when the mixer exposes the named parameter, so these asserts
        // also check that both names exist.
        Assert.True(Scenes.mixer.GetFloat("MusicVolume", out float music));
        Assert.True(Scenes.mixer.GetFloat("AmbiantVolume", out float ambiant));
        Assert.Equal(-20, music);
        Assert.Equal(-7.5f, ambiant);
    }
}
