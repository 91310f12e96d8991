/*
 * Each frame, snaps this object onto the surface hit by a masked ray: downward when isHorizontal,
 * along its right axis when isVerticalLeft.
 */
using UnityEngine;

public class GroundedAim : MonoBehaviour
{
    public LayerMask mask;
    private Vector3 downTransform;

    public bool isHorizontal;
    public bool isVerticalLeft;
    public bool isVerticalRight;

    void Update()
    {
        RaycastHit hit;

        if (isHorizontal && Physics.Raycast(transform.position, -transform.up, out hit, Mathf.Infinity, mask))
        {
            // The 0.05 lift keeps the object just above the hit surface.
            gameObject.transform.position = hit.point + new Vector3(0, 0.05f, 0);
        }

        if (isVerticalLeft && Physics.Raycast(transform.position, transform.right, out hit, Mathf.Infinity, mask))
        {
            gameObject.transform.position = hit.point;
        }
    }
}
