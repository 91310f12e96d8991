/*
 * Spider state that holds still and switches to following once the target is strictly closer than
 * followDistance.
 */
using UnityEngine;

public class IdleState : AIState
{
    public override void Move()
    {
        stateMachine.spiderMovement.Movement(Vector3.zero);
    }

    public override AIState nextState()
    {
        if(stateMachine.GetDistanceToTarget < stateMachine.GetFollowDistance)
        {
            return new FollowPlayerState() { SetStateMachine = this.stateMachine };
        }
        return this;
    }
}
