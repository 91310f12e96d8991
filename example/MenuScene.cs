// The "Menu" scene: the title menu with its own and the camera's animators, the volume sliders, and
// the music, which stays for the next scenes.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes the title menu's objects and gives each volume slider its own VolumeController bound to
/// the shared mixer. It then starts the music and maps the menu's UI words to MenuController and
/// VolumeController calls. The status line reads the two animators' played states and the mixer's
/// two volume parameters.
/// </summary>
public static class MenuScene
{
    public static MenuController menu;
    public static GameObject music;

    public static void Build()
    {
        menu = new GameObject("MenuController").AddComponent<MenuController>();
        menu.menuAnimator = new GameObject("MenuCanvas").AddComponent<Animator>();
        menu.cameraAnimator = new GameObject("MenuCamera").AddComponent<Animator>();
        VolumeController musicVolume = VolumeSlider("MusicSlider"), ambiantVolume = VolumeSlider("AmbiantSlider");
        music = new GameObject("Music");
        music.AddComponent<AudioSource>().Play();
        music.AddComponent<DontDestroy>();

        Scenes.ui["StartGame"] = _ => menu.StartGame();
        Scenes.ui["ShowOptions"] = _ => menu.ShowOptions();
        Scenes.ui["HideOptions"] = _ => menu.HideOptions();
        Scenes.ui["QuitGame"] = _ => menu.QuitGame();
        Scenes.ui["music"] = value =>
        {
            // The slider is set first and its own value is passed on, so the mixer gets what the
            // slider holds.
            musicVolume._slider.value = Scenes.Number(value);
            musicVolume.SetMusicValue(musicVolume._slider.value);
        };
        Scenes.ui["ambiant"] = value =>
        {
            ambiantVolume._slider.value = Scenes.Number(value);
            ambiantVolume.SetAmbiantValue(ambiantVolume._slider.value);
        };
        // The camera animator's state may be null and shows as "-"; Scenes.Mixer also shows "-"
        // for a parameter the mixer has no value for.
        Scenes.status = () => $"menu={menu.menuAnimator.playedState} camera={menu.cameraAnimator.playedState ?? "-"} music={Scenes.Mixer("MusicVolume")} ambiant={Scenes.Mixer("AmbiantVolume")}";
    }

    private static VolumeController VolumeSlider(string name)
    {
        GameObject slider = new GameObject(name);
        VolumeController volume = slider.AddComponent<VolumeController>();
        volume._audioMixer = Scenes.mixer;
        volume._slider = slider.AddComponent<Slider>();
        return volume;
    }
}
