/*
 * Each frame finds colliders in layerMask that overlap the sword's box and, while an attack is
 * live, acts on them by layer. Layer 3 only plays the spark. Layers 9 and 11 disable the hit
 * object's state machine, movement script and collider, play its particles, the spark and the
 * death sound, and count the kill in EnemyCount; layer 9 also fades out, and layer 11 hides its
 * meshes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwordHit : MonoBehaviour
{
    public LayerMask layerMask;
    public BoxCollider swordCollider;

    public PlayerActions playerActions;

    public ParticleSystem hitSpark;
    public Material enemyFadeMaterial;

    public Shader fade;

    public PlayerActions playerAction;
    public EnemyCount enemyCount;

    public AudioSource enemyDeathSound;
    public AudioSource swordHit;

    private float velocity = 1;
    private void Update()
    {
        CollisionController();

    }
    public void CollisionController()
    {
        // The box uses the sword collider's world bounds centre and half-extents, turned by the
        // sword transform's rotation, and sees only layers in layerMask.
        Collider[] colliders = Physics.OverlapBox(swordCollider.bounds.center, swordCollider.bounds.extents, swordCollider.transform.rotation, layerMask); // we calculate the OverlapBox (invisible Physic box which detects everything in the layermask)

        // PlayerActions keeps isAttacking true for attackCooldown seconds after the attack button
        // is released, so contact outside that window does nothing.
        if (colliders != null && playerActions.isAttacking) // If there is collision, we play the particle effect and we increase the enemyCount which makes the advancement of the level
        {
            for (int i = 0; i < colliders.Length; i++) // for each element in the collider we check the layer and we apply different actions
            {
                if (colliders[i].gameObject.layer == 3 && playerAction.isAttacking) // Target
                {
                    Debug.Log(colliders[i].name);
                    hitSpark.Play();
                }
                if (colliders[i].gameObject.layer == 9) // spider
                {
                    colliders[i].gameObject.GetComponentInChildren<ParticleSystem>().Play();
                    colliders[i].gameObject.GetComponent<AIStateMachine>().enabled = false;
                    colliders[i].gameObject.GetComponent<SpiderMovement>().enabled = false;
                    // Reading material gives this renderer its own material instance, so the
                    // shader swap and the fade affect only this enemy.
                    colliders[i].gameObject.GetComponentInChildren<SkinnedMeshRenderer>().material.shader = fade;
                    StartCoroutine(WaitForFade(colliders[i].gameObject.GetComponentInChildren<SkinnedMeshRenderer>().material));
                    // A disabled collider drops out of later OverlapBox results, so the same enemy
                    // is not counted again on the following frames of one attack.
                    colliders[i].gameObject.GetComponent<Collider>().enabled = false;
                    hitSpark.Play();
                    enemyCount.AddValue();
                    Debug.Log(colliders[i].name);
                    enemyDeathSound.Play();
                }

                if (colliders[i].gameObject.layer == 11) // robot drone
                {
                    colliders[i].gameObject.GetComponent<DroneAIStateMachine>().enabled = false;
                    colliders[i].gameObject.GetComponent<DroneMovement>().enabled = false;
                    colliders[i].gameObject.GetComponent<Collider>().enabled = false;
                    colliders[i].gameObject.GetComponentInChildren<ParticleSystem>().Play();

                    SkinnedMeshRenderer[] droneMeshes = colliders[i].gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();

                    // The drone needs at least four skinned meshes below it, or this indexing
                    // throws.
                    droneMeshes[0].enabled = false;
                    droneMeshes[1].enabled = false;
                    droneMeshes[2].enabled = false;
                    droneMeshes[3].enabled = false;

                    enemyCount.AddValue();
                    hitSpark.Play();
                    enemyDeathSound.Play();
                }

                Debug.Log(colliders[i]);
            }
        }

    }

    IEnumerator WaitForFade(Material material)
    {
        float i = 1;

        // _Fade goes down by 0.005 per frame from 1, taking about 200 frames, so the length
        // follows the frame rate: about 3.3 s at 60 fps.
        while(i > 0)
        {
            material.SetFloat("_Fade", i);
            yield return null;
            i -= 0.005f;
        }
    }
}
