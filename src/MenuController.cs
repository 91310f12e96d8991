/*
 * Drives the main menu through Animator states. The first key press plays the start animation
 * once, the option buttons slide the options panel in and out, and StartGame fades to black, moves
 * the camera and loads Level01 after one second.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    public Animator menuAnimator;
    public Animator cameraAnimator;
    private bool startAsBeenPlayed = false;

    private void Start()
    {
        menuAnimator.Play("StartIdle");
    }

    private void Update()
    {
        OnAnyKey();
    }

    public void OnAnyKey()
    {
        if (Input.anyKey && !startAsBeenPlayed)
        {
            startAsBeenPlayed = true;
            menuAnimator.Play("Start");
        }
    }

    public void StartGame()
    {
        StartCoroutine(WaitForLoadScene());
    }

    public void ShowOptions()
    {
        menuAnimator.Play("MenuOption");
    }

    public void HideOptions()
    {
        menuAnimator.Play("MenuOptionBack");
    }

    private IEnumerator WaitForLoadScene()
    {
        menuAnimator.Play("BlackScreen");
        cameraAnimator.Play("GoToPlayer");
        // The one-second wait lets the fade and camera animations play before the scene is
        // replaced.
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("Level01");
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
