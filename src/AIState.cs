/*
 * Base for AI states: each state acts in Move and returns its successor from nextState. The
 * setters store a back-reference to either a spider or a drone state machine.
 */
using UnityEngine;

public abstract class AIState
{
    private protected AIStateMachine stateMachine;
    private protected DroneAIStateMachine droneStateMachine;

    public abstract void Move();
    public abstract AIState nextState();
    public AIStateMachine SetStateMachine
    {
        set
        {
            stateMachine = value;
        }
    }

    public DroneAIStateMachine SetDroneStateMachine
    {
        set
        {
            droneStateMachine = value;
        }
    }
}
