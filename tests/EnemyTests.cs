using UnityEngine;
using Xunit;
using static Program;

// The stand-in's world is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EnemyTests
{
    /// <summary>
    /// Reads the drone from LevelScene on each use, so it always reflects the scene that the
    /// current test started.
    /// </summary>
    private static DroneMovement Drone => LevelScene.drone.GetComponent<DroneMovement>();

    /// <summary>A box that the drone targets instead of the player, off layer 6.</summary>
    private static Transform Decoy()
    {
        // The BoxCollider makes the decoy a solid box, which the drone's particle ray, cast
        // against solid boxes on every layer, can hit.
        GameObject decoy = Scenes.Make("Decoy", new Vector3(-6, 1.75f, 4));
        decoy.AddComponent<BoxCollider>();
        // The state machine's private target and DroneMovement.target are both pointed at the
        // decoy, so sensing and shooting follow it together.
        Scenes.Set(LevelScene.drone.GetComponent<DroneAIStateMachine>(), "target", decoy.transform);
        Drone.target = decoy;
        return decoy.transform;
    }

    [Fact]
    public void EnemyCounterShowsTheCountAndTheVictoryOnceExactlyAtMax()
    {
        Scenes.Start("Level01");
        EnemyCount count = LevelScene.enemyCount;
        Step("1");
        Assert.Equal("0 / 2", count.textValue.text);
        count.AddValue();
        Step("1");
        Assert.Equal("1 / 2", count.textValue.text);
        // At 1 of 2 the victory object must still be hidden.
        Assert.False(LevelScene.victory.activeSelf);

        count.AddValue();
        Step("1");
        Assert.Equal("2 / 2", count.textValue.text);
        Assert.True(LevelScene.victory.activeSelf && count.levelIsFinished);

        // Hiding victory and then passing the maximum checks that it appears only on reaching the
        // maximum exactly, not on every count at or above it.
        LevelScene.victory.SetActive(false);
        Step("1");
        count.AddValue();
        Step("1");
        Assert.False(LevelScene.victory.activeSelf);
    }

    [Fact]
    public void AIMovementMovesTheBodyAtDirectionTimesSpeed()
    {
        // Starts from an empty world so that no floor or scene object touches the lone body.
        Host.Reset();
        GameObject body = new GameObject("Body");
        body.AddComponent<Rigidbody>();
        AIMovement mover = body.AddComponent<AIMovement>();
        Step("1");
        mover.Movement(new Vector3(1, 0, -2));
        Step("10");
        // Physics.Step moves a Rigidbody by velocity times Time.deltaTime, so landing at x 1 and z
        // -2 checks that the direction (1, 0, -2) was turned into velocity and applied over the
        // steps.
        Assert.Equal(1, body.transform.position.x, 3);
        Assert.Equal(-2, body.transform.position.z, 3);
    }

    [Fact]
    public void BodyPositionLiftsTheBodyOverRisingGroundAndGroundedAimSnapsToTheFloorAndTheWall()
    {
        Host.Reset();
        // The floor spans y -1 to 0, so its top is at 0; the queries see it only because it sits
        // on layer 8, which the masks below select.
        Scenes.Make("Floor", new Vector3(0, -0.5f, 0), null, 8).AddComponent<BoxCollider>().size = new Vector3(50, 1, 50);
        // The wall uses the BoxCollider's default unit size, so its faces lie at x 4.5 and 5.5.
        Scenes.Make("Wall", new Vector3(5, 1, 10), null, 8).AddComponent<BoxCollider>();
        BodyPosition legs = Scenes.Make("Legs", Vector3.zero).AddComponent<BodyPosition>();
        legs.mask = 1 << 8;
        legs.body = Scenes.Make("Body", new Vector3(0, 0.5f, 0), legs.gameObject);
        GroundedAim standing = Scenes.Make("Standing", new Vector3(-5, 3, 0)).AddComponent<GroundedAim>();
        standing.mask = 1 << 8;
        standing.isHorizontal = true;
        GroundedAim climbing = Scenes.Make("Climbing", new Vector3(0, 1, 10)).AddComponent<GroundedAim>();
        climbing.mask = 1 << 8;
        climbing.isVerticalLeft = true;
        Step("1");
        Assert.Equal(0.05f, standing.transform.position.y, 3);
        // 4.5 is the wall's near face: the climber at x 0 snaps onto it.
        Assert.Equal(4.5f, climbing.transform.position.x, 3);
        // Over flat floor the body keeps its 0.5 height above the floor's top.
        Assert.Equal(0.5f, legs.body.transform.position.y, 3);

        GameObject rise = Scenes.Make("Rise", new Vector3(0, 0.1f, 0), null, 8);
        // The rise spans y 0 to 0.2, so the body should sit 0.2 higher, at 0.7.
        rise.AddComponent<BoxCollider>().size = new Vector3(2, 0.2f, 2);
        Step("2");
        Assert.Equal(0.7f, legs.body.transform.position.y, 3);
        // An inactive object's collider drops out of every query, so the body returns to 0.5.
        rise.SetActive(false);
        Step("2");
        Assert.Equal(0.5f, legs.body.transform.position.y, 3);
    }
    [Fact]
    public void DroneWakesWhenThePlayerComesInsideAndItsShotKillsThePlayer()
    {
        Scenes.Start("Level01");
        DroneMovement drone = LevelScene.drone.GetComponent<DroneMovement>();

        // Moving sideways keeps the player outside the drone's range, so neither attack nor shot
        // starts.
        Step("30 Horizontal=-1");
        Assert.False(drone.droneAnimator.GetBool("Attack"));
        Assert.False(drone.shotParticle.isPlaying);

        Step("30 Vertical=1");
        Assert.True(drone.droneAnimator.GetBool("Attack"));
        Assert.True(drone.shotAudio.isPlaying);
        // The shot ray reaches the player, so the death screen shows and player movement is
        // switched off.
        Assert.True(LevelScene.deathUI.activeSelf);
        Assert.False(LevelScene.movement.enabled);
    }

    [Fact]
    public void SpiderIdlesFarFollowsInsideFollowDistanceWaitsInsideStopDistanceAndFollowsAgain()
    {
        Scenes.Start("Level01");
        Transform spider = LevelScene.spider.transform, player = LevelScene.player.transform;
        Step("10");
        // The player starts far away, so the spider stays idle at z 14.
        Assert.Equal(14, spider.position.z, 3);

        player.position = new Vector3(0, 1.75f, 7);
        Step("3");
        Assert.InRange(spider.position.z, 10, 13.9f);

        Step("100");
        float waiting = spider.position.z;
        // Once it has caught up, the spider stops between 2 and 2.5 units from the player and then
        // holds still.
        Assert.InRange(Vector3.Distance(spider.position, player.position), 2, 2.5f);
        Step("10");
        Assert.Equal(waiting, spider.position.z);

        player.position = new Vector3(0, 1.75f, 3);
        Step("20");
        Assert.True(spider.position.z < waiting - 1);

        player.position = new Vector3(0, 1.75f, -20);
        // Two frames let it notice the player is gone before its resting z is recorded.
        Step("2");
        float idle = spider.position.z;
        Step("10");
        Assert.Equal(idle, spider.position.z);
    }

    [Fact]
    public void DroneWakesAttacksDeactivatesAndIdlesAsTheTargetComesAndGoes()
    {
        Scenes.Start("Level01");
        Transform decoy = Decoy();
        Animator animator = Drone.droneAnimator;
        // At z 4 the decoy is outside range, so both bools stay false.
        Step("5");
        Assert.False(animator.GetBool("Awake") || animator.GetBool("Attack"));

        decoy.position = new Vector3(-6, 1.75f, 6);
        // The drone wakes on the first frame in range and attacks only on the next.
        Step("1");
        Assert.True(animator.GetBool("Awake"));
        Assert.False(animator.GetBool("Attack"));
        Step("1");
        Assert.True(animator.GetBool("Attack"));

        decoy.position = new Vector3(-6, 1.75f, 4);
        // Leaving range clears Attack, and coming back sets it again.
        Step("2");
        Assert.False(animator.GetBool("Attack"));
        decoy.position = new Vector3(-6, 1.75f, 6);
        Step("2");
        Assert.True(animator.GetBool("Attack"));
    }

    [Fact]
    public void DroneShootsOncePerShotCDAndAShotOffLayer6RespawnsNobody()
    {
        Scenes.Start("Level01");
        Decoy().position = new Vector3(-6, 1.75f, 6);
        Step("2");
        Assert.True(Drone.shotAudio.isPlaying);
        // Stopping the audio by hand means a later isPlaying can only come from a new shot: none
        // within 45 frames, one within the next 10.
        Drone.shotAudio.Stop();
        Step("45");
        Assert.False(Drone.shotAudio.isPlaying);
        Step("10");
        Assert.True(Drone.shotAudio.isPlaying);
        // The shot hit the decoy, not the player, so no death follows.
        Assert.False(LevelScene.deathUI.activeSelf);
    }
}
