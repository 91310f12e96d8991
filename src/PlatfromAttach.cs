/*
 * Parents the assigned player to this platform while the player is inside its trigger, so the
 * player rides along, and clears the player's vertical velocity on entry.
 */
using UnityEngine;

public class PlatfromAttach : MonoBehaviour
{
    [SerializeField]
    private GameObject player;
    [SerializeField]
    private PlayerMovement playerMovement;

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject == player)
        {
            player.transform.parent = transform;
            playerMovement.velocity.y = 0;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == player)
        {
            player.transform.parent = null;
        }
    }
}
