using UnityEngine;

/// <summary>
/// Holds the body at the height above ground that was measured when it woke.
/// </summary>
public class BodyPosition : MonoBehaviour
{
    public GameObject body;
    public float distanceBtwBodyAndGround;
    public float startDistanceBtwBodyAndGround;
    public float startYPosition;
    public float YPosition;
    public LayerMask mask;

    private void Awake()
    {
        RaycastHit hit;

        // Runs in Awake, so the rest height is measured before Start records the start Y. If the
        // ray misses, it stays zero.
        if (Physics.Raycast(body.transform.position, -transform.up, out hit, Mathf.Infinity, mask))
        {
            startDistanceBtwBodyAndGround = body.transform.position.y - hit.point.y;
        }
    }

    void Start()
    {
        startYPosition = body.transform.position.y;
        YPosition = startYPosition;
    }

    void Update()
    {
        RaycastHit hit;

        // On a miss, the last measured distance is kept.
        if (Physics.Raycast(body.transform.position, -transform.up, out hit, Mathf.Infinity, mask))
        {
            distanceBtwBodyAndGround = body.transform.position.y - hit.point.y;
        }

        // Both sides add the same Y, so this is true whenever the current gap is smaller than the
        // starting gap; the body is then raised by the shortfall.
        if (body.transform.position.y + distanceBtwBodyAndGround < body.transform.position.y + startDistanceBtwBodyAndGround)
        {
            body.transform.position = new Vector3(body.transform.position.x, body.transform.position.y + startDistanceBtwBodyAndGround - distanceBtwBodyAndGround, body.transform.position.z);
        }
        // Over a drop, the body is lowered to the start gap above the ground it is over now.
        if (distanceBtwBodyAndGround > startDistanceBtwBodyAndGround)
        {
            body.transform.position = new Vector3(body.transform.position.x, body.transform.position.y - distanceBtwBodyAndGround + startDistanceBtwBodyAndGround, body.transform.position.z);
        }
    }
}
