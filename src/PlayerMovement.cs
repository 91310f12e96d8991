using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Each frame runs horizontal input, then gravity and the fog check, then jump, then crouch.
/// velocity.x and velocity.z hold raw axis input, and velocity.y holds vertical speed.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    public float moveSpeed = 10f;
    public float runSpeed;

    [SerializeField] private Transform groundCheck;
    [SerializeField] private float groundDistance = 0.4f;
    [SerializeField] private LayerMask groundMask;
    [SerializeField] private LayerMask fogMask;

    [SerializeField] private float jumpScale = 3f;
    public float gravity = -9.81f;

    public CharacterController characterController;


    bool isGrounded;
    RaycastHit groundHit;
    bool isInFog;

    public Vector3 velocity;
    public bool isMoving;

    public Vector3 move;

    bool isCrouched;


    public PlayerWallRun playerWallRun;

    public Animator playerAnimator;

    public SpawnController spawnController;
    public AudioSource jumpAudio;

    #region SoundVariables
    public AudioSource _footStepSource;
    private Vector3 _lastPos, _currentPos;
    public float _travelledDistance;
    public float _stepDistance;
    public float _randomStepDistance;
    #endregion

    private void Awake()
    {
        gravity = -9.81f;
        characterController = gameObject.GetComponent<CharacterController>();
    }

    void Update()
    {
        Movement();
        Gravity();
        Jump();
        Crouch();

        Debug.Log(Input.anyKey);
    }

    public void Movement() // gets our ws and ad inputs and apply them to the characterController Move method, calculate the distance traveled
    {
        DeltaMovement();

        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");

        // These are axis values from -1 to 1, not world speed. PlayerActions and PlayerWallRun
        // compare them to thresholds such as 0.4.
        velocity.x = x;
        velocity.z = z;

        // Clamped to length 1, so diagonal input is no faster than straight input.
        move = Vector3.ClampMagnitude(transform.right * x + transform.forward * z, 1f);

        if (Input.GetButton("Sprint") && !isCrouched) // if we are pressing the run button and we are not crouched, we apply the runSpeed and player running animation
        {
            characterController.Move(move * runSpeed * Time.deltaTime);
            playerAnimator.SetBool("_walk", false);
            playerAnimator.SetBool("_run", true);

        }
        else
        {
            characterController.Move(move * moveSpeed * Time.deltaTime); // else we are applying a different speed and we activating the walking animation
            playerAnimator.SetBool("_walk", true);
            playerAnimator.SetBool("_run", false);

        }

        if (velocity.x == 0 && velocity.z == 0) // if we aren't going forward, backward or left and right we go back to the player idle animation
        {
            playerAnimator.SetBool("_walk", false);
            playerAnimator.SetBool("_run", false);
        }
    }

    private void DeltaMovement()
    {
        _currentPos = transform.position;
        // On the first frame _lastPos is the origin, so the distance from the origin is counted
        // once.
        _travelledDistance += Vector3.Distance(_lastPos, _currentPos);

        if (_travelledDistance >= _randomStepDistance)
        {
            // While airborne the distance keeps adding up, so a step sound plays on the first
            // grounded or wall-running frame.
            if (isGrounded || playerWallRun.isWallRunning == true)
            {
                PlayFootStep();
                _travelledDistance = 0;
                _randomStepDistance = _stepDistance * Random.Range(0.8f, 1.2f);
            }
        }

        _lastPos = _currentPos;
    }

    private void PlayFootStep()
    {
        _footStepSource.pitch = Random.Range(0.8f, 1.2f);
        _footStepSource.Play();
    }

    public void Gravity()
    {
        isGrounded = Physics.Raycast(groundCheck.position, Vector3.down, out groundHit, groundDistance, groundMask);
        isInFog = Physics.Raycast(groundCheck.position, Vector3.down, groundDistance, fogMask);


        if (isGrounded && velocity.y <= 0)
        {
            // A small downward speed rather than 0 keeps the controller pushed against the ground
            // while standing.
            velocity.y = -2f;
        }

        velocity.y += gravity * Time.deltaTime;
        // Only the vertical speed: velocity.x and velocity.z hold axis input, which Movement has
        // already applied.
        characterController.Move(Vector3.up * velocity.y * Time.deltaTime);

        if (isInFog)
        {
            // Respawn disables this component, so this check stops running after the first fog
            // contact.
            spawnController.Respawn();
        }
    }

    public void Jump()
    {
        if (Input.GetButtonDown("Jump") && isGrounded) // if we are on the ground and we press the space bar we apply a velocity.y (which is used by the Gravity function), and we apply a player jump animation
        {
            // v = sqrt(2 * g * h), so jumpScale is the jump height. With 3 and -9.81 this gives
            // about 7.67.
            velocity.y = Mathf.Sqrt(jumpScale * -2f * gravity);
            playerAnimator.SetTrigger("_jump");
            jumpAudio.Play();
        }

        if (Input.GetButtonDown("Jump") && playerWallRun.isWallRunning) // if are on a wall we also apply it with the normal gravity, we do it also for the jump animation
        {
            // Uses a fixed -9.81 because gravity is -3 during a wall run. Using gravity would give
            // only sqrt(18), about 4.24.
            velocity.y = Mathf.Sqrt(jumpScale * -2f * -9.81f);
            playerAnimator.SetTrigger("_jump");
            jumpAudio.Play();
        }
    }

    public void Crouch()
    {
        // The heights are taken above the ground that Gravity found under groundCheck. In the air,
        // releasing raises a crouched player by the crouch depth.
        if (Input.GetButton("Crouch") && isGrounded) // We crouch and apply the player position
        {
            transform.position = new Vector3(transform.position.x, groundHit.point.y + 0.5f, transform.position.z);
            isCrouched = true;
        }
        if (Input.GetButtonUp("Crouch"))
        {
            transform.position = new Vector3(transform.position.x, isGrounded ? groundHit.point.y + 1.75f : transform.position.y + (isCrouched ? 1.75f - 0.5f : 0), transform.position.z);
            isCrouched = false;
        }
    }
}
