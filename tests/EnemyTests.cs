using UnityEngine;
using Xunit;

// The stand-in's world is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EnemyTests
{
    [Fact]
    public void DroneWakesWhenThePlayerComesInsideAndItsShotKillsThePlayer()
    {
        Scenes.Start("Level01");
        DroneMovement drone = LevelScene.drone.GetComponent<DroneMovement>();

        Program.Step("30 Horizontal=-1");
        Assert.False(drone.droneAnimator.GetBool("Attack"));
        Assert.False(drone.shotParticle.isPlaying);

        Program.Step("30 Vertical=1");
        Assert.True(drone.droneAnimator.GetBool("Attack"));
        Assert.True(drone.shotAudio.isPlaying);
        Assert.True(LevelScene.deathUI.activeSelf);
        Assert.False(LevelScene.movement.enabled);
    }

    [Fact]
    public void SpiderIdlesFarFollowsInsideFollowDistanceWaitsInsideStopDistanceAndFollowsAgain()
    {
        Scenes.Start("Level01");
        Transform spider = LevelScene.spider.transform, player = LevelScene.player.transform;
        Program.Step("10");
        Assert.Equal(14, spider.position.z, 3);

        player.position = new Vector3(0, 1.75f, 7);
        Program.Step("3");
        Assert.InRange(spider.position.z, 10, 13.9f);

        Program.Step("100");
        float waiting = spider.position.z;
        Assert.InRange(Vector3.Distance(spider.position, player.position), 2, 2.5f);
        Program.Step("10");
        Assert.Equal(waiting, spider.position.z);

        player.position = new Vector3(0, 1.75f, 3);
        Program.Step("20");
        Assert.True(spider.position.z < waiting - 1);

        player.position = new Vector3(0, 1.75f, -20);
        Program.Step("2");
        float idle = spider.position.z;
        Program.Step("10");
        Assert.Equal(idle, spider.position.z);
    }
}
