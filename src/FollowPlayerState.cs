using UnityEngine;

public class FollowPlayerState : AIState
{
    public override void Move()
    {
        // The look vector is negated, so the direction is the reverse of target minus self and it
        // is not normalised, so speed grows with distance.
        stateMachine.spiderMovement.Movement(-stateMachine.GetLookTarget);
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
