/*
 * Sets a Rigidbody's velocity each physics step to the direction last passed to Movement times
 * speed.
 */
using UnityEngine;

public class AIMovement : MonoBehaviour
{
    [SerializeField]
    private float speed = 5f;
    private Rigidbody AIRigidbody;
    public Vector3 _direction;

    void Awake()
    {
        AIRigidbody = GetComponent<Rigidbody>();
    }

    public void Movement(Vector3 direction)
    {
        _direction = direction;
    }

    void FixedUpdate()
    {
        // The direction is not normalised, so its length scales the velocity, and a zero vector
        // stops the body.
        AIRigidbody.velocity = _direction * speed;
    }
}
