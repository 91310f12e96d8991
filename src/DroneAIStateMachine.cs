/*
 * Runs a drone's AI. Every frame it recomputes the vector and distance to the target, asks the
 * current state for its successor, then calls its Move, which drives DroneMovement. The states
 * cycle idle, activation, attack, deactivation, based on activateDistance.
 */
using UnityEngine;

public class DroneAIStateMachine : MonoBehaviour
{
    [SerializeField]
    private Transform target;

    [SerializeField]
    private float activateDistance;

    [SerializeField]
    private float stopDistance;
    private float distanceToTarget;

    /// <summary>
    /// Only this first state is wired in Awake; each transition hands droneStateMachine to the new
    /// state.
    /// </summary>
    private AIState currentState = new DroneIdleState();
    public DroneMovement droneMovement;
    private Vector3 lookTarget = Vector3.one;

    public float GetActivateDistance
    {
        get
        {
            return activateDistance;
        }
    }
    public float GetStopDistance
    {
        get
        {
            return stopDistance;
        }
    }
    public Vector3 GetLookTarget
    {
        get
        {
            return lookTarget;
        }
    }

    public float GetDistanceToTarget
    {
        get
        {
            return distanceToTarget;
        }
    }

    public void ComputeLookTarget()
    {
        lookTarget = target.position - transform.position;
        distanceToTarget = lookTarget.magnitude;
    }

    private void Awake()
    {
        currentState.SetDroneStateMachine = this;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs first so nextState sees this frame's distance.
        ComputeLookTarget();
        currentState = currentState.nextState();
        currentState.Move();

        Debug.Log(currentState);
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position, GetStopDistance);

        Gizmos.color = Color.red;
        // The red sphere shows the activation radius and the yellow one the stop radius.
        Gizmos.DrawSphere(transform.position, GetActivateDistance);
    }
}
