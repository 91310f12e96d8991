using UnityEngine;

public class FollowPlayerState : AIState
{
    public override void Move()
    {
        // The look vector is target minus self, toward the target. It is not normalised, so speed
        // grows with distance.
        stateMachine.spiderMovement.Movement(stateMachine.GetLookTarget);
    }

    public override AIState nextState()
    {
        // With stopDistance smaller than followDistance, the spider follows inside the outer ring
        // and waits inside the inner one.
        if(stateMachine.GetDistanceToTarget > stateMachine.GetFollowDistance)
        {
            return new IdleState() { SetStateMachine = this.stateMachine };
        }
        if(stateMachine.GetDistanceToTarget < stateMachine.GetStopDistance)
        {
            return new WaitNearPlayerState() { SetStateMachine = this.stateMachine };
        }
        return this;
    }
}
