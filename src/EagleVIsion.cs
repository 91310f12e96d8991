/*
 * Toggles an eagle-vision mode on a button press: it switches the URP camera renderer, swaps two
 * post-process volumes and lowers a music lowpass. A timer shown on a slider drains while the mode
 * is on and refills toward 5 while it is off; once it runs out, the base view returns.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

public class EagleVIsion : MonoBehaviour
{
    public Camera mainCamera;
    private UniversalAdditionalCameraData cameraUAC;
    /// <summary>
    /// Also serves as the mode flag for CameraRendererSwitch: 0 is the base renderer, 1 the eagle
    /// renderer.
    /// </summary>
    private int rendererIndex = 0;
    public GameObject[] postProcessVolumes;
    public bool EagleVisionIsActive;
    public Slider eagleSlider;
    public float eagleVisionTimer = 5f;
    public AudioSource slowTimeAudio;
    public AudioMixer audioMixer;
    private void Awake()
    {
        cameraUAC = mainCamera.GetComponent<UniversalAdditionalCameraData>();
        // Applies renderer 0 at start so the camera matches rendererIndex.
        cameraUAC.SetRenderer(rendererIndex);
    }
    void Update()
    {
        ActivateEagleVision();
        eagleSlider.value = eagleVisionTimer;

        if (EagleVisionIsActive)
        {
            EagleVisionDecr();
        }
        else
        {
            EagleVisionIncr();
        }
    }

    public void ActivateEagleVision()
    {
        if (Input.GetButtonDown("EagleVision"))
        {
            slowTimeAudio.Play();
            CameraRendererSwitch();
        }
    }

    public void EagleVisionIncr()
    {
        // The check comes before the add, so the timer can overshoot for one frame, for example
        // 4.99 + 0.02 = 5.01, and is snapped back to 5 on the next frame.
        if(eagleVisionTimer <= 5f)
        {
            eagleVisionTimer += Time.deltaTime;
        }
        else
        {
            eagleVisionTimer = 5f;
        }
    }
    public void EagleVisionDecr()
    {
        // The timer can likewise dip below 0 for one frame; the next frame clamps it and calls
        // BaseRenderer, which ends the mode.
        if(eagleVisionTimer >= 0f)
        {
            eagleVisionTimer -= Time.deltaTime;
        }
        else
        {
            eagleVisionTimer = 0f;
            BaseRenderer();
        }
    }

    public void CameraRendererSwitch()
    {
        if(rendererIndex == 0)
        {
            EagleRenderer();
        }
        else
        {
            BaseRenderer();
        }
    }

    public void EagleRenderer()
    {
        audioMixer.SetFloat("MusicLowpass", 500f);
        EagleVisionIsActive = true;
        rendererIndex = 1;
        cameraUAC.SetRenderer(rendererIndex);
        postProcessVolumes[0].SetActive(false);
        postProcessVolumes[1].SetActive(true);
        Debug.Log(rendererIndex);
    }

    public void BaseRenderer()
    {
        audioMixer.SetFloat("MusicLowpass", 5000f);
        EagleVisionIsActive = false;
        rendererIndex = 0;
        cameraUAC.SetRenderer(rendererIndex);
        postProcessVolumes[0].SetActive(true);
        postProcessVolumes[1].SetActive(false);
        Debug.Log(rendererIndex);
    }
}
