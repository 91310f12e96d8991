/*
 * Moves the object on x and z by the direction last passed to Movement, times speed, each frame,
 * and writes the transform directly.
 */
using UnityEngine;

public class SpiderMovement : MonoBehaviour
{
    [SerializeField] private float speed = 5.0f;

    private Rigidbody AIRigidbody;
    public Vector3 direction;
    public Vector3 velocity;

    private void Awake()
    {
        AIRigidbody = GetComponent<Rigidbody>();
    }

    public void Movement(Vector3 _direction)
    {
        direction = _direction; 
    }


    private void Update()
    {

        // With speed 5 and direction (1,0,0) at 60 fps, each frame steps about 0.083 units; a
        // longer direction moves faster.
        velocity = direction * speed * Time.deltaTime;

        gameObject.transform.position = new Vector3(gameObject.transform.position.x + velocity.x, gameObject.transform.position.y, gameObject.transform.position.z + velocity.z);

    }
}
