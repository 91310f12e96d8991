/*
 * Moves a CharacterController from the input axes, relative to its own facing, and applies gravity
 * and jumping through a separately kept vertical velocity.
 */
using UnityEngine;

public class MovePlayer : MonoBehaviour
{
    public CharacterController _controller;
    [Range(0f,90f)]
    public float _speedPlayer;

    [Header("Gravity")]
    private Vector3 velocity;
    public bool isGrounded = true;
    public float _gravity = -9.81f;
    public Transform groundCheck;
    public float groundDistance = 0.4f;
    public LayerMask groundMask;
    public float _jumpDistance;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Move();
        GravityPlayer();
        // Jump runs after GravityPlayer, so it reads this frame's isGrounded, and its velocity
        // moves the controller from the next frame.
        Jump();
    }

    private void Move()
    {
        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");

        Vector3 move = transform.right * x + transform.forward * z;

        _controller.Move(move * _speedPlayer * Time.deltaTime);
    }

    private void Jump()
    {
        if (Input.GetButtonDown("Jump") && isGrounded)
        {
            // Solves v = sqrt(2gh) for a jump of height _jumpDistance; with _gravity -9.81 and
            // height 2, v ≈ 6.26.
            velocity.y = Mathf.Sqrt(_jumpDistance * -2f * _gravity);
        }
    }

    private void GravityPlayer()
    {
        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask);
        if (isGrounded && velocity.y < 0f)
        {
            // A small downward speed instead of zero keeps the controller pressed to the ground so
            // the sphere check stays true.
            velocity.y = -2f;
        }

        velocity.y += _gravity * Time.deltaTime;
        _controller.Move(velocity * Time.deltaTime);
    }
}
