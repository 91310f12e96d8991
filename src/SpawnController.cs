using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpawnController : MonoBehaviour
{
    public GameObject spawn;
    public GameObject player;

    public GameObject deathUI;

    public Animator playerAnimator;


    private void Awake()
    {
        // timeScale is global and survives scene loads, so the 0 set on death must be reset when
        // the scene reloads.
        Time.timeScale = 1;
    }

    void Start()
    {
        Spawn();
    }

    private void Update()
    {
        Retry();
    }

    public void Spawn()
    {
        player.transform.position = spawn.transform.position;

    }

    public void Respawn()
    {
        // Each call starts a new coroutine, so repeated calls each show the death UI and pause
        // again.
        StartCoroutine(WaitForRespawn());
    }

    IEnumerator WaitForRespawn()
    {
        deathUI.SetActive(true);
        playerAnimator.SetTrigger("_isDead"); // we play the death animation

        player.GetComponent<PlayerActions>().enabled = false; // we desactivate the player scripts
        player.GetComponent<PlayerMovement>().enabled = false;

        yield return new WaitForSeconds(1); // wait for the end of the death animation

        // Scaled time stays stopped until a scene load, and Awake restores it.
        Time.timeScale = 0; // we pause the game
    }

    public void Retry()
    {
        if (Input.GetButtonDown("Retry")) // if we click on the retry button we replay the scene and so the player is respawned
        {
            // The scene must be listed in the build settings for LoadScene by name.
            SceneManager.LoadScene("Pellera");
        }
    }

    // we load again the Main menu
    public void ReturnToMenu()
    {
        SceneManager.LoadScene("Menu");
    }
}
