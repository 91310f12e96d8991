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

        Program.Step("25 Vertical=1");
        Assert.True(drone.droneAnimator.GetBool("Attack"));
        Assert.True(drone.shotAudio.isPlaying);
        Assert.True(LevelScene.deathUI.activeSelf);
        Assert.False(LevelScene.movement.enabled);
    }
}
