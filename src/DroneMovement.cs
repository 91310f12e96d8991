/*
 * Drives the drone's Animator and shooting. The AI states call the Set methods, while Update plays
 * a shot particle and sound every shotCD seconds as long as the Animator's Attack flag is set.
 */
using System.Collections;
using UnityEngine;

public class DroneMovement : MonoBehaviour
{
    public Animator droneAnimator;
    public GameObject target;
    public GameObject drone;
    public ParticleSystem shotParticle;
    public float shotCD;
    /// <summary>
    /// Set for the length of the cooldown, so Update starts no second coroutine while one is
    /// waiting.
    /// </summary>
    private bool isShooting;
    public AudioSource shotAudio;

    public void SetIdleAnimation()
    {
        droneAnimator.SetTrigger("Awake");
    }
    public void SetAttackAnimation()
    {
        droneAnimator.SetBool("Attack", true);
        shotParticle.transform.LookAt(target.transform.position);
    }

    void Update()
    {
        if (droneAnimator.GetBool("Attack") && !isShooting)
        {
            StartCoroutine(WaitForShot());
        }
    }

    private IEnumerator WaitForShot()
    {
        isShooting = true;
        shotParticle.Play();
        shotAudio.Play();
        yield return new WaitForSeconds(shotCD);
        isShooting = false;
    }

    public void SetDesactivationAnimation()
    {
        droneAnimator.SetBool("Attack", false);
    }
}
