/*
 * Plays Level01, or small hand-built scenes, through scripted steps and checks the player's
 * movement, camera look, crouch, wall run, attack, dash and pause behaviour. Results are read from
 * positions, animator flags, audio sources, post-processing overrides and the time scale. Yaw and
 * Pitch turn a transform's forward vector into degrees so they can be compared with the look
 * values. Most tests start Level01. The ControlMouse and MovePlayer tests instead call Host.Reset
 * and build their objects by hand.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using Xunit;
using static Program;

public class PlayerTests
{
    private static Transform Player => LevelScene.player.transform;

    private static Animator Animator => LevelScene.movement.playerAnimator;

    /// <summary>
    /// Atan2 of forward x over z gives 0 for a transform facing +z and 90 for one facing +x, so a
    /// positive yaw is a turn to the right.
    /// </summary>
    private static double Yaw(Transform transform) => Math.Atan2(transform.forward.x, transform.forward.z) * 180 / Math.PI;

    /// <summary>
    /// Asin of the negated forward y gives 90 when looking straight down, so a positive pitch looks
    /// down, matching the sign of xRotation.
    /// </summary>
    private static double Pitch(Transform transform) => Math.Asin(-transform.forward.y) * 180 / Math.PI;

    [Fact]
    public void AxesWalkAndSprintOnTheFloorWithFootstepsAndJumpRisesFromTheGround()
    {
        Scenes.Start("Level01");
        PlayerMovement movement = LevelScene.movement;
        Step("1");
        Assert.False(Animator.GetBool("_walk") || Animator.GetBool("_run"));

        // Ten steps at moveSpeed 10 reach z 2, which works out to 0.02 s per step; y 1.75 is the
        // standing height on the floor.
        Step("10 Vertical=1");
        Assert.Equal(2, Player.position.z, 3);
        Assert.Equal(1.75f, Player.position.y, 3);
        Assert.True(Animator.GetBool("_walk"));
        Assert.True(movement._footStepSource.isPlaying);
        Step("1");
        // The source is stopped by hand, so the later assert shows that idle steps do not restart
        // footsteps.
        movement._footStepSource.Stop();
        Step("20");
        Assert.False(movement._footStepSource.isPlaying);

        // Sprinting adds 3.2 over ten steps, a speed of 16 at 0.02 s a step, and only the run flag
        // is set.
        Step("10 Sprint Vertical=1");
        Assert.Equal(5.2f, Player.position.z, 3);
        Assert.True(Animator.GetBool("_run") && !Animator.GetBool("_walk"));

        Step("1 Jump");
        // A launch speed of sqrt(2 × 9.81 × 3) ≈ 7.67 rises v² / 2g = 3, so the peak should be
        // near 1.75 + 3 = 4.75, inside the 4.5 to 5 range. After 100 steps the player is back at
        // 1.75.
        Assert.Equal(Mathf.Sqrt(2 * 9.81f * 3), movement.velocity.y, 3);
        Assert.True(Animator.GetBool("_jump"));
        Assert.True(movement.jumpAudio.isPlaying);
        float highest = 0;
        for (int i = 0; i < 100; i++)
        {
            Step("1");
            highest = Math.Max(highest, Player.position.y);
        }
        Assert.InRange(highest, 4.5f, 5);
        Assert.Equal(1.75f, Player.position.y, 3);
    }

    [Fact]
    public void WalkingIntoTheFogRespawnsThePlayer()
    {
        Scenes.Start("Level01");
        // Fifty steps backward and to the left carry the player into the fog, which shows the
        // death UI and disables movement.
        Step("50 Horizontal=-1 Vertical=-1");
        Assert.True(LevelScene.deathUI.activeSelf);
        Assert.False(LevelScene.movement.enabled);
    }

    [Fact]
    public void JumpInTheAirDoesNothing()
    {
        Scenes.Start("Level01");
        Step("1");
        // At height 10 the player is airborne, so Jump must neither set an upward velocity nor
        // raise the jump flag.
        Player.position = new Vector3(0, 10, 0);
        Step("1 Jump");
        Assert.True(LevelScene.movement.velocity.y < 0);
        Assert.False(Animator.GetBool("_jump"));
    }

    [Fact]
    public void CrouchHeldOnTheGroundPutsThePlayerLowWithoutSprintAndReleaseStandsItUp()
    {
        Scenes.Start("Level01");
        // Crouching drops the player from 1.75 to 0.5, and the held Sprint is ignored while
        // crouched.
        Step("10 Crouch Sprint Vertical=1");
        Assert.Equal(0.5f, Player.position.y, 3);
        Assert.False(LevelScene.movement.playerAnimator.GetBool("_run"));

        Step("1");
        Assert.Equal(1.75f, Player.position.y, 3);

        // The box is centred at 0.5 with height 1, so its top is at 1. Standing on it gives 1 +
        // 1.75 = 2.75 and crouching gives 1 + 0.5 = 1.5, and releasing Crouch must restore the
        // full height.
        Scenes.Make("Step", new Vector3(-20, 0.5f, 20), null, LevelScene.Ground).AddComponent<BoxCollider>().size = new Vector3(4, 1, 4);
        Player.position = new Vector3(-20, 2.75f, 20);
        Step("5 Crouch");
        Assert.Equal(1.5f, Player.position.y, 3);
        Step("5");
        Assert.Equal(2.75f, Player.position.y, 3);
    }

    [Fact]
    public void MouseTurnsThePlayerPitchesTheCameraAndTheCameraBobsAroundItsRestingHeight()
    {
        Scenes.Start("Level01");
        Transform camera = LevelScene.look.transform;
        // One step of MouseX=1 and MouseY=1 turns the player 2 degrees right and tilts the camera
        // 2 degrees up, seen as xRotation -2.
        Step("1 MouseX=1 MouseY=1");
        Assert.Equal(2, Yaw(Player), 3);
        Assert.Equal(-2, LevelScene.look.xRotation, 3);

        float highest = 0;
        for (int i = 0; i < 30; i++)
        {
            Step("1 Vertical=1");
            // The bob must stay between 0.1 and 0.2 local height yet climb above 0.19 within 30
            // walking steps. The camera's yaw afterwards includes the player's turn.
            Assert.InRange(camera.localPosition.y, 0.0999f, 0.2001f);
            highest = Math.Max(highest, camera.localPosition.y);
        }
        Assert.True(highest > 0.19f);
        Assert.Equal(2, Yaw(camera), 3);
        Assert.Equal(-2, Pitch(camera), 3);
    }

    [Fact]
    public void PitchStopsAt90DegreesAndInvertYTurnsItTheOtherWay()
    {
        Scenes.Start("Level01");
        // Ten steps of MouseY=-100 overshoot the limit and are clamped at 90; with invertY on, the
        // same input reaches -90 instead.
        Step("10 MouseY=-100");
        Assert.Equal(90, LevelScene.look.xRotation);

        Step("1 invertY=on MouseY=-100");
        Assert.Equal(-90, LevelScene.look.xRotation);
    }

    [Fact]
    public void CancelOpensThePauseMenuAtTimeScale02AndCancelAgainRestoresTheGame()
    {
        Scenes.Start("Level01");
        // With the enemy count at 2, victory stays hidden while the menu is open and shows once it
        // closes.
        LevelScene.enemyCount.actualValue = 2;
        Step("1");
        Step("5 Cancel");
        Assert.True(LevelScene.actions.menuIsOpen);
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Equal("MenuAppear", LevelScene.actions.UIAnimator.playedState);
        Assert.False(LevelScene.movement.enabled);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
        Assert.True(LevelScene.actions.menu1.isPlaying);
        Assert.False(LevelScene.victory.activeSelf);

        Step("1");
        Step("1 Cancel");
        Assert.False(LevelScene.actions.menuIsOpen);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("MenuDesappear", LevelScene.actions.UIAnimator.playedState);
        Assert.True(LevelScene.movement.enabled);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        Assert.True(LevelScene.actions.menu2.isPlaying);
        Assert.True(LevelScene.victory.activeSelf);
    }

    [Fact]
    public void ControlMouseLocksTheCursorHoldsPitchBetweenMinYAndMaxYAndTurnsThePlayer()
    {
        // Host.Reset empties the scene so ControlMouse runs alone, with body serving as both the
        // view's parent and its _player.
        Host.Reset();
        Cursor.lockState = CursorLockMode.None;
        GameObject body = new GameObject("Body");
        ControlMouse view = Scenes.Make("View", Vector3.zero, body).AddComponent<ControlMouse>();
        view._player = body.transform;
        view.MinY = -30;
        view.MaxY = 45;
        // MouseY=-100 would pass MaxY, so pitch stops at 45; MouseY=100 then drops it to MinY,
        // -30.
        Step("1 MouseX=1 MouseY=-100");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.Equal(2, Yaw(body.transform), 3);
        Assert.Equal(45, Pitch(view.transform), 3);
        Step("1 MouseY=100");
        Assert.Equal(-30, Pitch(view.transform), 3);
    }

    [Fact]
    public void MovePlayerFallsToTheFloorWalksByTheAxesAndJumpsWhenGrounded()
    {
        Host.Reset();
        // The floor is centred at -0.5 with height 1, so its top is at 0. The 8 passed to
        // Scenes.Make matches groundMask 1 << 8, so the check at Feet can detect it.
        Scenes.Make("Floor", new Vector3(0, -0.5f, 0), null, 8).AddComponent<BoxCollider>().size = new Vector3(50, 1, 50);
        GameObject body = Scenes.Make("Body", new Vector3(0, 3, 0));
        MovePlayer mover = body.AddComponent<MovePlayer>();
        mover._controller = body.AddComponent<CharacterController>();
        mover._speedPlayer = 5;
        mover._jumpDistance = 2;
        mover.groundMask = 1 << 8;
        mover.groundCheck = Scenes.Make("Feet", new Vector3(0, -1, 0), body).transform;
        Step("50");
        // After falling, the body's centre rests at 1. Ten steps of Horizontal=1 at speed 5 then
        // move it by 1, again 0.02 s a step.
        Assert.Equal(1, body.transform.position.y, 3);
        Assert.True(mover.isGrounded);

        Step("10 Horizontal=1");
        Assert.Equal(1, body.transform.position.x, 3);
        Step("1 Jump");
        Step("10");
        Assert.True(body.transform.position.y > 2);
    }

    [Fact]
    public void MovingSidewaysIntoTheWallRunsAlongItWithTiltAndMovingAwayEndsTheRun()
    {
        Scenes.Start("Level01");
        PlayerWallRun wallRun = LevelScene.player.GetComponent<PlayerWallRun>();
        // Forty steps of holding right press the player into the wall. The run lowers gravity to
        // -3, raises moveSpeed from 10 to 15 and tilts the camera toward 15 degrees.
        Step("40 Horizontal=1");
        Assert.True(wallRun.isWallRunning);
        Assert.Equal(-3, LevelScene.movement.gravity);
        Assert.Equal(15, LevelScene.movement.moveSpeed);
        Assert.True(Animator.GetBool("_wallRight"));
        Assert.InRange(wallRun.wallRunCameraTilt, 15, 15.6f);

        // Moving away ends the run, restores -9.81 and 10, and eases the tilt back near 0.
        Step("40 Horizontal=-1");
        Assert.False(wallRun.isWallRunning);
        Assert.Equal(-9.81f, LevelScene.movement.gravity);
        Assert.Equal(10, LevelScene.movement.moveSpeed);
        Assert.False(Animator.GetBool("_wallRight"));
        Assert.InRange(wallRun.wallRunCameraTilt, -0.6f, 0.6f);
    }

    [Fact]
    public void RunningForwardBesideTheWallIsNoWallRun()
    {
        Scenes.Start("Level01");
        Step("1");
        // At x 1.5 the player is beside the wall, but forward input alone must not start a run.
        Player.position = new Vector3(1.5f, 1.75f, 0);
        Step("10 Vertical=1");
        Assert.False(LevelScene.player.GetComponent<PlayerWallRun>().isWallRunning);
    }

    [Fact]
    public void HeldAttackSlowsTimeAndItsReleaseSlaysEachEnemyInReachOnce()
    {
        Scenes.Start("Level01");
        PlayerActions actions = LevelScene.actions;
        // The spider is 2 ahead. Holding Fire1 for five steps halves time and sets the music
        // lowpass to 500. The next step without Fire1 releases the swing, restoring scale 1 and
        // disabling the spider's AI, movement and collider.
        LevelScene.spider.transform.position = new Vector3(0, 0.05f, 2);
        Step("5 Fire1");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal("500", Scenes.Mixer("MusicLowpass"));
        Assert.True(actions.attackPreparation.isPlaying && actions.slowTimeAudio.isPlaying);
        Assert.True(Animator.GetBool("_prepareAttack"));
        Assert.True(actions.profile.TryGet(out ChromaticAberration aberration) && aberration.active);

        Step("1");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Animator.GetBool("_attack"));
        Assert.True(actions.attackSwing.isPlaying);
        Assert.True(actions.slashEffect.played);
        Assert.False(aberration.active);
        GameObject spider = LevelScene.spider;
        Assert.False(spider.GetComponent<AIStateMachine>().enabled || spider.GetComponent<SpiderMovement>().enabled || spider.GetComponent<Collider>().enabled);
        Step("5");
        // Five steps after the kill the spider's material uses the Fade shader with _Fade between
        // 0.9 and 0.99.
        Material skin = spider.GetComponentInChildren<SkinnedMeshRenderer>().material;
        Assert.Equal("Fade", skin.shader.name);
        Assert.InRange(skin.GetFloat("_Fade"), 0.9f, 0.99f);

        GameObject drone = LevelScene.drone;
        // The drone is put in reach only after the release and still ends disabled with its meshes
        // hidden. A count of 2 shows the spider and the drone were each counted once, with no
        // death UI.
        drone.transform.position = new Vector3(0, 1.75f, 2);
        Step("30");
        Assert.False(drone.GetComponent<DroneAIStateMachine>().enabled || drone.GetComponent<DroneMovement>().enabled || drone.GetComponent<Collider>().enabled);
        Assert.All(drone.GetComponentsInChildren<SkinnedMeshRenderer>(), mesh => Assert.False(mesh.enabled));
        Assert.Equal(2, LevelScene.enemyCount.actualValue);
        Assert.False(LevelScene.deathUI.activeSelf);
    }

    [Fact]
    public void TheSwordHitsOnlyWhileAttackingAndATargetSparksUncounted()
    {
        Scenes.Start("Level01");
        ParticleSystem spark = LevelScene.player.GetComponentInChildren<SwordHit>().hitSpark;
        // The target and the spider sit in reach while no attack runs, so there must be no spark
        // and the spider keeps its collider.
        LevelScene.target.transform.position = new Vector3(0, 1, 2);
        LevelScene.spider.transform.position = new Vector3(0.5f, 0.05f, 2);
        Step("20");
        Assert.False(spark.isPlaying);
        Assert.True(LevelScene.spider.GetComponent<Collider>().enabled);

        // With the spider moved out of reach, the swing hits only the target, which sparks but
        // leaves the enemy count at 0.
        LevelScene.spider.transform.position = new Vector3(0, 0.05f, 20);
        Step("1 Fire1");
        Step("1");
        Assert.True(spark.isPlaying);
        Assert.Equal(0, LevelScene.enemyCount.actualValue);
    }

    [Fact]
    public void DashWithNoInputMovesForwardDashPowerTimes04WithItsEffects()
    {
        Scenes.Start("Level01");
        Step("1");
        // A dash with no input turns on the lens distortion. After 30 steps it is off again and
        // the player has moved 3.9 to 4.3 forward.
        Step("1 Dash");
        Assert.True(LevelScene.actions.profile.TryGet(out LensDistortion lens) && lens.active);
        Step("30");
        Assert.InRange(Player.position.z, 3.9f, 4.3f);
        Assert.False(lens.active);
        Assert.True(LevelScene.actions.frontDashParticle.isPlaying);
        Assert.True(LevelScene.actions.dashAudio.isPlaying);
        Assert.Equal("DashCD", LevelScene.actions.UIAnimator.playedState);
    }

    [Theory]
    [InlineData("Horizontal=1", 1, 0, "RightDash")]
    [InlineData("Horizontal=-1", -1, 0, "LeftDash")]
    [InlineData("Vertical=-1", 0, -1, "FrontDash")]
    public void DashGoesTowardTheHeldDirection(string axis, int x, int z, string particle)
    {
        Scenes.Start("Level01");
        Step("1");
        Vector3 start = new Vector3(-20, 1.75f, 20);
        Player.position = start;
        Step("1 Dash " + axis);
        Step("29 " + axis);
        Vector3 moved = Player.position - start;
        // The dot product with (x, z) measures travel along the held direction; for Horizontal=-1
        // it is -moved.x. The range is the plain dash span shifted by 6 because the axis stays
        // held for all 30 steps.
        Assert.InRange(x * moved.x + z * moved.z, 6 + 3.9f, 6 + 4.3f);
        Assert.True(GameObject.Find(particle).GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void ASecondDashWaitsForTheCooldown()
    {
        Scenes.Start("Level01");
        AudioSource dash = LevelScene.actions.dashAudio;
        Step("1");
        Step("1 Dash");
        dash.Stop();
        // The first dash fires on the second step. A dash 41 steps later is refused, and one 52
        // steps later plays the audio again.
        Step("40");
        Step("1 Dash");
        Assert.False(dash.isPlaying);
        Step("10");
        Step("1 Dash");
        Assert.True(dash.isPlaying);
    }

    [Fact]
    public void AttackAndDashAreIgnoredWhileThePauseMenuIsOpen()
    {
        Scenes.Start("Level01");
        Step("1");
        Step("1 Cancel");
        // While paused, holding Fire1 must not slow time to 0.5, prepare an attack or start a
        // dash, and the player stays at z 0.
        Step("5 Fire1 Dash");
        Assert.Equal(0.2f, Time.timeScale);
        Assert.False(Animator.GetBool("_prepareAttack"));
        Assert.False(LevelScene.actions.isDashing);
        Assert.Equal(0, Player.position.z);
    }
}
