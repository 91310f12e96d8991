using System;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    private static Transform Player => LevelScene.player.transform;

    private static double Yaw(Transform transform) => Math.Atan2(transform.forward.x, transform.forward.z) * 180 / Math.PI;

    [Fact]
    public void CrouchHeldOnTheGroundPutsThePlayerLowWithoutSprintAndReleaseStandsItUp()
    {
        Scenes.Start("Level01");
        Program.Step("10 Crouch Sprint Vertical=1");
        Assert.Equal(0.5f, Player.position.y, 3);
        Assert.False(LevelScene.movement.playerAnimator.GetBool("_run"));

        Program.Step("1");
        Assert.Equal(1.75f, Player.position.y, 3);
    }

    [Fact]
    public void MouseTurnsThePlayerPitchesTheCameraAndTheCameraBobsAroundItsRestingHeight()
    {
        Scenes.Start("Level01");
        Transform camera = LevelScene.look.transform;
        Program.Step("1 MouseX=1 MouseY=1");
        Assert.Equal(2, Yaw(Player), 3);
        Assert.Equal(-2, LevelScene.look.xRotation, 3);

        float highest = 0;
        for (int i = 0; i < 30; i++)
        {
            Program.Step("1 Vertical=1");
            Assert.InRange(camera.localPosition.y, 0.0999f, 0.2001f);
            highest = Math.Max(highest, camera.localPosition.y);
        }
        Assert.True(highest > 0.19f);
    }

    [Fact]
    public void PitchStopsAt90DegreesAndInvertYTurnsItTheOtherWay()
    {
        Scenes.Start("Level01");
        Program.Step("10 MouseY=-100");
        Assert.Equal(90, LevelScene.look.xRotation);

        Program.Step("1 invertY=on MouseY=-100");
        Assert.Equal(-90, LevelScene.look.xRotation);
    }

    [Fact]
    public void CancelOpensThePauseMenuAtTimeScale02AndCancelAgainRestoresTheGame()
    {
        Scenes.Start("Level01");
        LevelScene.enemyCount.actualValue = 2;
        Program.Step("1");
        Program.Step("5 Cancel");
        Assert.True(LevelScene.actions.menuIsOpen);
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Equal("MenuAppear", LevelScene.actions.UIAnimator.playedState);
        Assert.False(LevelScene.movement.enabled);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
        Assert.True(LevelScene.actions.menu1.isPlaying);
        Assert.False(LevelScene.victory.activeSelf);

        Program.Step("1");
        Program.Step("1 Cancel");
        Assert.False(LevelScene.actions.menuIsOpen);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("MenuDesappear", LevelScene.actions.UIAnimator.playedState);
        Assert.True(LevelScene.movement.enabled);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        Assert.True(LevelScene.actions.menu2.isPlaying);
        Assert.True(LevelScene.victory.activeSelf);
    }
}
