/*
 * Drone state that clears the Attack flag each frame. It returns to idle once the distance is at
 * least activateDistance; if the target comes back inside, it stays.
 */
using UnityEngine;

public class DroneDesactivationState : AIState
{
    public override void Move()
    {
        droneStateMachine.droneMovement.SetDesactivationAnimation();
    }

    public override AIState nextState()
    {
        if (droneStateMachine.GetDistanceToTarget >= droneStateMachine.GetActivateDistance)
        {
            return new DroneIdleState() { SetDroneStateMachine = this.droneStateMachine };
        }
        return this;
    }
}
