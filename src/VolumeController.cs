/*
 * Pushes the slider's value into the mixer's music or ambient volume parameter.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class VolumeController : MonoBehaviour
{
    public AudioMixer _audioMixer;
    public Slider _slider;
    public void SetMusicValue(float value)
    {
        // The passed argument is replaced by the slider's current value, so the mixer gets the
        // slider's value.
        value = _slider.value;
        _audioMixer.SetFloat("MusicVolume", value);
        Debug.Log(value);
    }

    public void SetAmbiantValue(float value)
    {
        value = _slider.value;
        _audioMixer.SetFloat("AmbiantVolume", value);
        Debug.Log(value);
    }
}
