/*
 * First-person camera. Horizontal mouse motion yaws the player's transform, vertical motion
 * pitches this camera within ±90 degrees, and a sine-wave head bob moves its local Y, faster while
 * PlayerMovement reports horizontal movement.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public float sensibility = 100f;
    public float mouseX;
    public float mouseY;
    public float xRotation;
    public float walkingBobbingSpeed = 14f;
    public float idleBobbingSpeed = 4f;
    public float bobbingAmount = 0.05f;
    public bool inverseY = false;
    [SerializeField]
    private Transform playerTransform;
    [SerializeField]
    private PlayerMovement playerMovement;
    /// <summary>
    /// The camera's resting local Y, read once in Awake; bobbing swings around it.
    /// </summary>
    private float defaultPosY;
    private float timer;

    void Awake()
    {
        defaultPosY = transform.localPosition.y;
    }

    void Update()
    {
        mouseX = Input.GetAxis("Mouse X") * sensibility * Time.deltaTime;
        if (!inverseY)
        {
            mouseY = Input.GetAxis("Mouse Y") * sensibility * Time.deltaTime;
        }
        else
        {
            mouseY = -Input.GetAxis("Mouse Y") * sensibility * Time.deltaTime;
        }

        // Subtracting makes upward mouse motion tilt the view up; inverseY has already flipped the
        // sign when it is set.
        xRotation -= mouseY;
        xRotation = Mathf.Clamp(xRotation, -90f, 90f);
        transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);

        playerTransform.Rotate(Vector3.up * mouseX);

        HeadBobbing();
    }

    public void HeadBobbing()
    {
        // Counts as walking when either horizontal component of move exceeds 0.1; for example,
        // move.x 0.05 and move.z 0 uses the idle speed.
        if (Mathf.Abs(playerMovement.move.x) > 0.1f || Mathf.Abs(playerMovement.move.z) > 0.1f)
        {
            // Both branches advance the same timer, so switching speed changes only how fast the
            // phase advances, with no jump in height; the amplitude stays bobbingAmount.
            timer += Time.deltaTime * walkingBobbingSpeed;
            transform.localPosition = new Vector3(transform.localPosition.x, defaultPosY + Mathf.Sin(timer) * bobbingAmount, transform.localPosition.z);
        }
        else
        {
            timer += Time.deltaTime * idleBobbingSpeed;
            transform.localPosition = new Vector3(transform.localPosition.x, defaultPosY + Mathf.Sin(timer) * bobbingAmount, transform.localPosition.z);
        }
    }
}
