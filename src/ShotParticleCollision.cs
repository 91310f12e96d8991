using UnityEngine;

public class ShotParticleCollision : MonoBehaviour
{
    public SpawnController spawnController;
    
    /// <summary>
    /// Called only when the particle system's collision module sends collision messages. Objects on
    /// layer 6 trigger a respawn.
    /// </summary>
    private void OnParticleCollision(GameObject other)
    {
        if (other.layer == 6)
        {
            spawnController.Respawn(); // on particulecollision we apply the player respawn
        }
        
    }
}
