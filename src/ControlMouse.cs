/*
 * Mouse look. It locks the cursor at start, yaws the assigned player with horizontal mouse motion
 * and pitches this transform with vertical motion, clamped between MinY and MaxY.
 */
using UnityEngine;

public class ControlMouse : MonoBehaviour
{
    [Header("Sensibility X")]
    [Range(0f, 1000f)]
    public float _speedMouse = 100f;
    [Header("Sensibility Y")]
    [Range(-90f, 0f)]
    public float MinY = -90f;    
    [Range(0f, 90f)]
    public float MaxY = 90f;
    private float xRotation;
    [Header("Player")]
    public Transform _player;
    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {
        // Multiplying by _speedMouse and deltaTime turns axis input into degrees for this frame.
        float mouseX = Input.GetAxis("Mouse X") * _speedMouse * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * _speedMouse * Time.deltaTime;

        xRotation -= mouseY;
        xRotation = Mathf.Clamp(xRotation, MinY, MaxY);
        transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);

        _player.Rotate(Vector3.up * mouseX);
    }
}
