/*
 * Binds the options menu to settings: every frame it copies the Y-invert toggle, the sensitivity
 * slider and the fullscreen toggle into CameraController and Screen. On start it seeds the slider
 * from the camera and fills the resolution dropdown; SetResolution applies the chosen entry.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InputController : MonoBehaviour
{
    public CameraController cameraController;
    public Toggle axeYToggle;
    public Toggle typeOfScreenToggle;
    public Slider slider;
    public TMP_Dropdown _resolutionDropdown;
    Resolution[] resolutions;

    private void Start()
    {
        // This must happen before the first Update copies the slider back, or the camera's
        // sensitivity would be replaced by the slider's default.
        slider.value = cameraController.sensibility;
        GetResolution();
    }

    private void Update()
    {
        InverseY();
        Sensibility();
        TypeScreenPref();
    }

    public void InverseY()
    {
        if (axeYToggle.isOn)
        {
            cameraController.inverseY = true;
        }
        else
        {
            cameraController.inverseY = false;
        }    
    }

    public void TypeScreenPref()
    {
        if (typeOfScreenToggle.isOn)
        {
            Screen.fullScreen = true;
        }
        else
        {
            Screen.fullScreen = false;
        }
    }

    public void Sensibility()
    {
        cameraController.sensibility = slider.value;
    }

    public void GetResolution()
    {
        // Keeping only width and height lets Distinct merge modes that differ in refresh rate, so
        // 1920x1080 at 60 Hz and at 144 Hz become one entry.
        resolutions = Screen.resolutions.Select(resolution => new Resolution { width = resolution.width, height = resolution.height }).Distinct().ToArray();

        _resolutionDropdown.ClearOptions();

        List<string> options = new List<string>();

        int currentResolutionIndex = 0;
        for (int i = 0; i < resolutions.Length; i++)
        {
            string resolution = resolutions[i].width + "x" + resolutions[i].height;
            options.Add(resolution);

            // Preselects the entry that matches the current screen size; if none matches, entry 0
            // stays selected.
            if (resolutions[i].width == Screen.width && resolutions[i].height == Screen.height)
            {
                currentResolutionIndex = i;
            }
        }

        _resolutionDropdown.AddOptions(options);
        _resolutionDropdown.value = currentResolutionIndex;
        _resolutionDropdown.RefreshShownValue();

        Screen.fullScreen = true;
    }

    public void SetResolution(int resolutionIndex)
    {
        // The index refers to the same deduplicated array that built the dropdown, so the two stay
        // in the same order.
        Resolution resolution = resolutions[resolutionIndex];
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
    }
}
