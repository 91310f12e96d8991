/*
 * Drone state that fires the Awake trigger every frame. It moves to attack once the target is
 * within activateDistance, boundary included.
 */
using UnityEngine;

public class DroneActivationState : AIState
{
    public override void Move()
    {
        droneStateMachine.droneMovement.SetIdleAnimation();
    }

    public override AIState nextState()
    {
        if (droneStateMachine.GetDistanceToTarget <= droneStateMachine.GetActivateDistance)
        {
            return new DroneAttackState() { SetDroneStateMachine = this.droneStateMachine };
        }
        return this;
    }
}
