/*
 * Drone state that keeps the Attack flag set and aims the shot particles at the target each frame.
 * It leaves for deactivation once the distance exceeds activateDistance.
 */
using UnityEngine;

public class DroneAttackState : AIState
{
    public override void Move()
    {
        droneStateMachine.droneMovement.SetAttackAnimation();
    }

    public override AIState nextState()
    {
        if (droneStateMachine.GetDistanceToTarget > droneStateMachine.GetActivateDistance)
        {
            return new DroneDesactivationState() { SetDroneStateMachine = this.droneStateMachine };
        }
        return this;
    }
}
