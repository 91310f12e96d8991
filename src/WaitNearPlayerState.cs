/*
 * Spider state that stays still near the target and resumes following once the distance exceeds
 * stopDistance again.
 */
using UnityEngine;

public class WaitNearPlayerState : AIState
{
    public override void Move()
    {
        stateMachine.spiderMovement.Movement(Vector3.zero);
    }

    public override AIState nextState()
    {
        if(stateMachine.GetDistanceToTarget > stateMachine.GetStopDistance)
        {
            return new FollowPlayerState() { SetStateMachine = this.stateMachine };
        }
        return this;
    }
}
