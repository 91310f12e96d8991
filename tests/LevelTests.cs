/*
 * Runs the level and menu scenes through Step with named inputs and checks the player's spawn,
 * death, retry and return to the menu, eagle vision's renderer, volume and mixer switches and its
 * timer, riding a moving platform, the drone's animation keys and objects kept across a scene
 * load.
 */
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using Xunit;
using static Program;

public class LevelTests
{
    private static Transform Player => LevelScene.player.transform;
    private static EagleVIsion Eagle => LevelScene.look.GetComponent<EagleVIsion>();
    /// <summary>
    /// The index that SetRenderer last stored on the main camera's UniversalAdditionalCameraData.
    /// </summary>
    private static int Renderer => Eagle.mainCamera.GetComponent<UniversalAdditionalCameraData>().rendererIndex;

    [Fact]
    public void PlayerStartsOnTheSpawnDiesRetriesWithTimeRunningAndReturnsToTheMenu()
    {
        Scenes.Start("Level01");
        // The spawn is moved before the first frame, so the player must begin at its new x of 3.
        GameObject.Find("Spawn").transform.position = new Vector3(3, 1.75f, -2);
        Step("1");
        Assert.Equal(3, Player.position.x);

        LevelScene.spawner.Respawn();
        Assert.True(LevelScene.deathUI.activeSelf);
        Assert.True(LevelScene.movement.playerAnimator.GetBool("_isDead"));
        Assert.False(LevelScene.actions.enabled || LevelScene.movement.enabled);
        Step("45");
        // Time still runs after 45 frames and has stopped after 55, so the pause follows the death
        // after a delay.
        Assert.Equal(1, Time.timeScale);
        Step("10");
        Assert.Equal(0, Time.timeScale);

        Step("1 Retry");
        Assert.Equal("Pellera", SceneManager.GetActiveScene().name);
        Step("10 Vertical=1");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Player.position.z > 1);
        Step("1 ReturnToMenu");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EagleVisionSwitchesRendererVolumesAndMusicWhileItsTimerDrains()
    {
        Scenes.Start("Level01");
        Step("1 EagleVision");
        Assert.Equal(1, Renderer);
        Assert.False(Eagle.postProcessVolumes[0].activeSelf);
        Assert.True(Eagle.postProcessVolumes[1].activeSelf);
        Assert.Equal("500", Scenes.Mixer("MusicLowpass"));
        Assert.True(Eagle.slowTimeAudio.isPlaying);
        Step("50");
        // About 250 frames empty the five-unit timer, so 50 frames remove about 1, leaving 4; the
        // slider mirrors the timer.
        Assert.Equal(4, Eagle.eagleVisionTimer, 1);
        Assert.Equal(Eagle.eagleVisionTimer, Eagle.eagleSlider.value, 1);

        Step("1 EagleVision");
        Assert.Equal(0, Renderer);
        Assert.True(Eagle.postProcessVolumes[0].activeSelf);
        Assert.False(Eagle.postProcessVolumes[1].activeSelf);
        // The second press restores the first volume, renderer 0 and a 5000 lowpass.
        Assert.Equal("5000", Scenes.Mixer("MusicLowpass"));
    }

    [Fact]
    public void EagleVisionEndsWhenItsTimerRunsOutAndTheTimerRefillsToFive()
    {
        Scenes.Start("Level01");
        Step("1 EagleVision");
        int frames = 1;
        for (; Eagle.EagleVisionIsActive && frames < 300; frames++)
        {
            Step("1");
        }
        // The loop counts frames until eagle vision turns itself off; the bounds allow a few
        // frames of slack around about 250.
        Assert.InRange(frames, 250, 253);
        Assert.Equal(0, Eagle.eagleVisionTimer);
        Assert.Equal(0, Renderer);
        Assert.False(Eagle.EagleVisionIsActive);

        Step("300");
        // After refilling, the timer sits at five, with room for slightly more than one frame's
        // worth above it.
        Assert.InRange(Eagle.eagleVisionTimer, 5, 5.021f);
    }

    [Fact]
    public void PlayerOnThePlatformRidesAlongAndWalkingOffLetsGo()
    {
        Scenes.Start("Level01");
        Step("25 Vertical=-1");
        // Parenting keeps the world position, so the player does not jump when the platform takes
        // it.
        Assert.Same(LevelScene.platform.transform, Player.parent);
        float z = Player.position.z;
        Step("50");
        // Over 50 frames the player, riding along, moves half a unit in z.
        Assert.Equal(z - 0.5f, Player.position.z, 2);

        Step("30 Horizontal=1");
        Assert.Null(Player.parent);
    }

    [Fact]
    public void DroneAnimationKeysPlayTheirClips()
    {
        Scenes.Start("Level01");
        Animator animator = LevelScene.drone.GetComponent<Animator>();
        Step("1 s");
        Assert.Equal("ShutDown", animator.playedState);
        Step("1 w");
        Assert.Equal("WakeUp", animator.playedState);
        Step("1 d");
        Assert.Equal("Destroyed", animator.playedState);
    }

    [Fact]
    public void DontDestroyKeepsItsObjectAndChildrenRunningAcrossALoadAndTheRestLeaves()
    {
        Scenes.Start("Menu");
        // The child is parented under the music object, so it should survive the load along with
        // it.
        GameObject child = Scenes.Make("Child", Vector3.zero, MenuScene.music);
        Animator animator = child.AddComponent<Animator>();
        child.AddComponent<AnimContr>();
        Step("1 StartGame");
        Step("60");
        Assert.Equal("Level01", SceneManager.GetActiveScene().name);
        Assert.Same(MenuScene.music, GameObject.Find("Music"));
        Assert.Same(child, GameObject.Find("Child"));
        Assert.Null(GameObject.Find("MenuController"));
        // The s key still plays ShutDown, which shows the kept child's AnimContr is running in the
        // new scene.
        Step("1 s");
        Assert.Equal("ShutDown", animator.playedState);
    }
}
