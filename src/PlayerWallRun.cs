using UnityEngine;

/// <summary>
/// Detects walls on either side with short raycasts. While running along a wall it lowers gravity,
/// raises moveSpeed and tilts the camera.
/// </summary>
public class PlayerWallRun : MonoBehaviour
{
    public LayerMask wallMask;
    public PlayerMovement playerMovement;
    public CameraController cameraController;
    public float maxWallRunSpeed;
    public float baseSpeed;

    private bool isWallRight, isWallLeft;
    public bool isWallRunning;

    public float maxWallRunCameraTilt;
    public float wallRunCameraTilt;

    public Transform player;
    public Transform playerCam;
    private float xRotation;

    public Animator playerAnimator;

    public GameObject leftRaycastOrigin;
    public GameObject rightRaycastOrigin;
    public float radius;

    private void Awake()
    {
        // Captured before any wall run changes moveSpeed, so EndWallRun can restore it.
        baseSpeed = playerMovement.moveSpeed;
    }

    private void Update()
    {

        // WallRun runs before CheckForWall, so it sees the wall flags from the previous frame.
        WallRun();
        CheckForWall();

        CameraTilt();
    }

    public void WallRun() // if we are moving from left to right and we are next to a wall, we try to wall run
    {
        // Only sideways input toward the wall starts a run. Holding forward alone does not.
        if (playerMovement.velocity.x < 0 && isWallLeft)
        {
            StartWallRun();
            playerAnimator.SetBool("_wallLeft", true);
        }
        if (playerMovement.velocity.x > 0 && isWallRight)
        {
            StartWallRun();
            playerAnimator.SetBool("_wallRight", true);
        }
    }

    private void StartWallRun() // we start the wall run by applying a lower gravity for the player, by activating the wall run and a higher speed
    {
        playerMovement.gravity = -3;
        isWallRunning = true;
        playerMovement.moveSpeed = maxWallRunSpeed;
    }

    private void EndWallRun() // we stop the wall run by applying normal gravity and walk speed, by desactivating the wall run + the wall run animations
    {
        playerMovement.gravity = -9.81f;
        isWallRunning = false;
        playerAnimator.SetBool("_wallLeft", false);
        playerAnimator.SetBool("_wallRight", false);
        playerMovement.moveSpeed = baseSpeed;
    }

    private void CheckForWall() // we calculate if we are next to a wall
    {
        isWallLeft = Physics.Raycast(leftRaycastOrigin.transform.position, -player.right, 1f, wallMask);
        isWallRight = Physics.Raycast(rightRaycastOrigin.transform.position, player.right, 1f, wallMask);
        if (!isWallLeft && !isWallRight)
        {
            // Runs on every frame with no wall on either side, so gravity and moveSpeed set by any
            // other script are overwritten then.
            EndWallRun();
        }
    }

    // we apply a camera tilt according to where we wall run
    private void CameraTilt()
    {
        playerCam.rotation = Quaternion.Euler(playerCam.eulerAngles.x, playerCam.eulerAngles.y, player.eulerAngles.z + wallRunCameraTilt);

        if (Mathf.Abs(wallRunCameraTilt) < maxWallRunCameraTilt && isWallRunning && isWallRight)
        {
            // The tilt grows by 2 * max per second, reaching the limit in about 0.5 s. The check
            // comes before the add, so it can pass the limit by one frame's step.
            wallRunCameraTilt += Time.deltaTime * maxWallRunCameraTilt * 2;
        }
        if (Mathf.Abs(wallRunCameraTilt) < maxWallRunCameraTilt && isWallRunning && isWallLeft)
        {
            wallRunCameraTilt -= Time.deltaTime * maxWallRunCameraTilt * 2;
        }

        // Tilt returns toward zero only when neither side has a wall.
        if (wallRunCameraTilt > 0 && !isWallLeft && !isWallRight)
        {
            wallRunCameraTilt -= Time.deltaTime * maxWallRunCameraTilt * 2;
        }
        if (wallRunCameraTilt < 0 && !isWallLeft && !isWallRight)
        {
            wallRunCameraTilt += Time.deltaTime * maxWallRunCameraTilt * 2;
        }


    }
}
