/*
 * Runs a spider's AI. Every frame it measures the vector and distance to a target, lets the
 * current state choose its successor, then calls that state's Move, which steers SpiderMovement.
 * The states read the distance and the follow and stop thresholds through the getters.
 */
using UnityEngine;

public class AIStateMachine : MonoBehaviour
{
    [SerializeField]
    private Transform target;

    [SerializeField]
    private float followDistance;

    [SerializeField]
    private float stopDistance;
    private float distanceToTarget;

    /// <summary>
    /// Only this first state is wired in Awake; every later state gets the machine reference from
    /// the state that creates it.
    /// </summary>
    private AIState currentState = new IdleState();
    public SpiderMovement spiderMovement;
    private Vector3 lookTarget = Vector3.one;

    public float GetFollowDistance
    {
        get
        {
            return followDistance;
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
        spiderMovement = GetComponent<SpiderMovement>();
        currentState.SetStateMachine = this;
    }

    // Update is called once per frame
    void Update()
    {
        // This must run before nextState so the transition compares this frame's distance, not
        // last frame's.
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
        // The red sphere shows the follow radius and the yellow one the stop radius.
        Gizmos.DrawSphere(transform.position, GetFollowDistance);
    }
}
