using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.VFX;
using UnityEngine.Rendering.Universal;
using UnityEngine.Rendering;
using UnityEngine.Audio;

/// <summary>
/// Reads attack, dash and pause input each frame. Attack, dash and the slow-time update are skipped
/// while the menu is open, so the menu's time scale holds; the menu toggle still runs.
/// </summary>
public class PlayerActions : MonoBehaviour
{
    //Dash
    public bool isDashing;
    public bool isTryingToDash;

    public float attackCooldown;

    private int dashAttempts;
    private float dashStartTime;

    public bool canDash = true;

    [Range(1, 50)] public float dashPower;

    // Attack
    public bool isAttacking;
    public Animator playerAnimator;
    public PlayerMovement playerMovement;


    #region Particles
    // Particules
    public ParticleSystem slashParticle;
    public VisualEffect slashEffect;

    //PostProcessing
    public Volume volume;
    public VolumeProfile profile;
    public LensDistortion lensDistortion;
    public ChromaticAberration chromaticAberration;
    public AnimationCurve lensCurve;

    //DashParticules
    public ParticleSystem frontDashParticle;
    public ParticleSystem leftDashParticle;
    public ParticleSystem rightDashparticle;
    #endregion

    public GameObject menu;
    public bool menuIsOpen;
    public Animator UIAnimator;

    //Audio
    public AudioMixer audioMixer;

    public AudioSource dashAudio;
    public AudioSource attackPreparation;
    public AudioSource attackSwing;
    public AudioSource slowTimeAudio;
    public AudioSource menu1;
    public AudioSource menu2;

    public EnemyCount enemyCount;
    public bool isSlowTime;
    public GameObject victoryPanel;


    private void Awake()
    {
        // Toggling overrides on sharedProfile edits the shared asset, so every volume using it
        // sees the change. Both effects are switched off here so each run starts without them.
        profile = volume.sharedProfile;
        if (profile.TryGet(out lensDistortion))
        {
            lensDistortion.active = false;
        }
        if (profile.TryGet(out chromaticAberration))
        {
            chromaticAberration.active = false;
        }

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    void Update()
    {
        if (!menuIsOpen)
        {
            SimpleAttack();
            Dash();

            // While the menu is closed, Time.timeScale is set each frame to 0.5 or 1, depending on
            // isSlowTime.
            SlowTimeController();
        }

        OpenMenu();
    }

    #region SlowTime
    /// <summary>
    /// WaitForSeconds counts scaled time, so at timeScale 0.5 these 2 seconds last about 4 real
    /// seconds.
    /// </summary>
    IEnumerator SlowTime()
    {
        isSlowTime = true;
        yield return new WaitForSeconds(2);
        isSlowTime = false;
    }

    public void SlowTimeController()
    {
        // The mixer must expose a parameter named MusicLowpass. Otherwise SetFloat returns false
        // and the music is unchanged.
        if (isSlowTime) //if we try to slow time
        {
            Time.timeScale = 0.5f;
            audioMixer.SetFloat("MusicLowpass", 500);
        }
        if (!isSlowTime) // if we are not trying to slow time
        {
            Time.timeScale = 1;

            if (profile.TryGet(out chromaticAberration))

                chromaticAberration.active = false;
            audioMixer.SetFloat("MusicLowpass", 5000);
        }
    }
    #endregion

    #region SimpleAttack
    public void SimpleAttack()
    {
        // The press opens a slow-time window of at most 2 scaled seconds. Releasing the button
        // ends it early by clearing isSlowTime.
        if (Input.GetButtonDown("Fire1")) //When we press the attack button we start the preparation of the attack, the slowTime coroutine
        {
            attackPreparation.Play();
            slowTimeAudio.Play();
            StartCoroutine(SlowTime());
        }

        if (Input.GetButton("Fire1")) //when we are pressing the attack button we trigger the attack preparation animation, and the chromatic abberation postprocessing
        {
            playerAnimator.SetBool("_prepareAttack", true);

            if (profile.TryGet(out chromaticAberration))
                chromaticAberration.active = true;
        }

        // isAttacking stays true for attackCooldown scaled seconds after release, and SwordHit
        // only registers hits while it is true.
        if (Input.GetButtonUp("Fire1")) //when we release the attack button, we stop the attack prepartion animation, trigger the attack animation, play the attack swing sound, and go back to normal time
        {
            playerAnimator.SetBool("_prepareAttack", false);
            playerAnimator.SetTrigger("_attack");

            isSlowTime = false;
            isAttacking = true;
            StartCoroutine(WaitForAttack());

            slashEffect.Play();

            if (profile.TryGet(out chromaticAberration)) // we disable the chromatic abberation
                chromaticAberration.active = false;

            attackSwing.Play();

            audioMixer.SetFloat("MusicLowpass", 5000);
            Time.timeScale = 1f;
        }
    }

    // we wait for the attack cooldown before the attack stops hitting
    IEnumerator WaitForAttack()
    {
        yield return new WaitForSeconds(attackCooldown);
        isAttacking = false;
    }
    #endregion

    #region Dashs
    //When we try to dash
    public void Dash()
    {
        // GetButtonDown is true only in the press frame, so isTryingToDash lasts one frame.
        // canDash blocks a new dash until DashCoolDown sets it back.
        if (Input.GetButtonDown("Dash") && canDash) // When we try to dash and our dash cooldown is done
        {
            isTryingToDash = true;
            canDash = false;
        }
        else
        {
            isTryingToDash = false;
        }

        if (isTryingToDash && !isDashing) // call the startOfTheDash functions once when we actually dash
        {
            isDashing = true;
            OnStartDash();
        }

        if (isDashing)
        {
            // Movement is applied for 0.4 scaled seconds from dashStartTime. With dashPower 30
            // that is about 30 * 0.4 = 12 units. x is tested before z, so a diagonal input dashes
            // sideways.
            if (Time.time - dashStartTime <= 0.4f)
            {
                // if we head right
                if (playerMovement.velocity.x > 0.4f)
                {
                    playerMovement.characterController.Move(transform.right * dashPower * Time.deltaTime);
                }
                 // if we head left
                else if (playerMovement.velocity.x < -0.4f)
                {
                    playerMovement.characterController.Move(transform.right * -dashPower * Time.deltaTime);
                }
                // if we head forward
                else if (playerMovement.velocity.z > 0.4f)
                {
                    playerMovement.characterController.Move(transform.forward * dashPower * Time.deltaTime);
                }
                // if we head backward
                else if (playerMovement.velocity.z < -0.4f)
                {
                    playerMovement.characterController.Move(-transform.forward * dashPower * Time.deltaTime);
                }
                // if we don't move
                else if (playerMovement.velocity.x <= 0.1f && playerMovement.velocity.z <= 0.1f)
                {
                    // A small negative axis also passes this test. An axis value between 0.1 and
                    // 0.4 matches no branch, so there is no dash movement.
                    playerMovement.characterController.Move(transform.forward * dashPower * Time.deltaTime);
                }
            }
            // call the endOfTheDash function once the first 0.5s of the dash are over
            if (Time.time - dashStartTime > 0.5f)
            {
                // Clearing isDashing here makes this run once, so one DashCoolDown restores
                // canDash 0.5 s later.
                isDashing = false;
                OnEndDash();
            }
        }
    }

    public void OnStartDash()
    {
        UIAnimator.Play("DashCD");

        // The timing windows in Dash are measured from this frame.
        dashStartTime = Time.time;
        dashAudio.Play();

        // according to the direction we head we play the matching particle effect
        if (playerMovement.velocity.x > 0.4f)
        {
            // Same thresholds and branch order as the movement in Dash, so the particle matches
            // the direction moved. Only forward, backward and idle dashes turn on lens distortion.
            rightDashparticle.Play();
        }
        else if (playerMovement.velocity.x < -0.4f)
        {
            leftDashParticle.Play();
        }
        else if (playerMovement.velocity.z > 0.4f)
        {
            frontDashParticle.Play();


            if (profile.TryGet(out lensDistortion)) // when we dash forward or backward we activate the Lens distortion postProcessing
                lensDistortion.active = true;

        }
        else if (playerMovement.velocity.z < -0.4f)
        {
            frontDashParticle.Play();

            if (profile.TryGet(out lensDistortion))
                lensDistortion.active = true;

        }
        else if (playerMovement.velocity.x <= 0.1f && playerMovement.velocity.z <= 0.1f)
        {
            frontDashParticle.Play();

            if (profile.TryGet(out lensDistortion))
                lensDistortion.active = true;
        }
    }

    // we stop the lens distortion post processing effect
    public void OnEndDash()
    {
        if (profile.TryGet(out lensDistortion))
            lensDistortion.active = false;

        StartCoroutine(DashCoolDown());

    }

    //Dash cooldown
    private IEnumerator DashCoolDown()
    {
        yield return new WaitForSeconds(0.5f);
        isDashing = false;
        canDash = true;
    }
    #endregion

    public void OpenMenu()
    {
        if (Input.GetButtonDown("Cancel"))
        {
            if (!menuIsOpen)
            {
                // Opening the menu slows time, disables PlayerMovement and frees the cursor. If
                // the level is finished, the victory panel is hidden while the menu is shown and
                // restored when it closes.
                UIAnimator.Play("MenuAppear");
                Time.timeScale = 0.2f;
                menuIsOpen = true;
                gameObject.GetComponent<PlayerMovement>().enabled = false;
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
                menu1.Play();
                if (enemyCount.levelIsFinished)
                {
                    victoryPanel.SetActive(false);
                }
            }
            else
            {
                UIAnimator.Play("MenuDesappear");
                Time.timeScale = 1;
                menuIsOpen = false;
                gameObject.GetComponent<PlayerMovement>().enabled = true;
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
                menu2.Play();
                if (enemyCount.levelIsFinished)
                {
                    victoryPanel.SetActive(true);
                }
            }
        }
    }
}
