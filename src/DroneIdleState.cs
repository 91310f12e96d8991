/*
 * Drone state that does nothing in Move and hands over to activation once the target is strictly
 * inside activateDistance.
 */
using UnityEngine;

public class DroneIdleState : AIState
{
    public override void Move()
    {
    }

    public override AIState nextState()
    {
        if(droneStateMachine.GetDistanceToTarget < droneStateMachine.GetActivateDistance)
        {
            return new DroneActivationState() { SetDroneStateMachine = this.droneStateMachine };
        }
        return this;
    }
}
