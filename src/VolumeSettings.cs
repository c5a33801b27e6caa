/*
 * Stores mute and three volume levels in PlayerPrefs and applies them to the audio listener and
 * two audio mixers. Each setter saves its value, and each volume setter clamps it to 0–1 and maps
 * it linearly between minVolume and maxVolume before writing a mixer parameter. On Start, every
 * property is read and written back to itself, which pushes the saved values into the audio
 * system.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class VolumeSettings : MonoBehaviour
{
	private static VolumeSettings _instance;

	public AudioMixer masterMixer;
    public AudioMixer sfxMixer;
	public float minVolume, maxVolume;

    public static VolumeSettings Instance { get { return _instance;} }

    void Awake ()
    {
        // A later Awake overwrites this static reference.
        _instance = this;
    }

    void Start ()
    {
        LoadValues();
    }

    void LoadValues ()
    {
        // Assigning each property its own getter value re-applies the stored setting; with nothing
        // saved, sound is unmuted and every volume is full.
        Mute = Mute;
        MusicVolume = MusicVolume;
        DialogueVolume = DialogueVolume;
        OtherSFXVolume = OtherSFXVolume;
    }

    public bool Mute
    {
        get 
        { 
            return PlayerPrefs.GetInt("mute", 0) == 1;
        }
        set 
        {
            PlayerPrefs.SetInt("mute", value ? 1 : 0);
            if (value)
            {
                AudioListener.volume = 0;
            }
            else
            {
                AudioListener.volume = 1;
            }
        }
    }

    public float MusicVolume
    {
        get 
        { 
            return PlayerPrefs.GetFloat("motmusicV", 1);
        }
        set 
        {
            float newValue = Mathf.Clamp01(value);
            PlayerPrefs.SetFloat("motmusicV", newValue);
            // With minVolume -80 and maxVolume 0, a stored 0.5 sets musicVol to -40.
            masterMixer.SetFloat("musicVol", Mathf.Lerp(minVolume, maxVolume, newValue));
        }
    }

    public float DialogueVolume
    {
        get
        {
            return PlayerPrefs.GetFloat("motdialV", 1);
        }
        set
        {
            float newValue = Mathf.Clamp01(value);
            PlayerPrefs.SetFloat("motdialV", newValue);
            sfxMixer.SetFloat("dialogVol", Mathf.Lerp(minVolume, maxVolume, newValue));
        }
    }

    public float OtherSFXVolume
    {
        get 
        { 
            return PlayerPrefs.GetFloat("motothersfxV", 1);
        }
        set 
        {
            float newValue = Mathf.Clamp01(value);
            PlayerPrefs.SetFloat("motothersfxV", newValue);
            sfxMixer.SetFloat("otherVol", Mathf.Lerp(minVolume, maxVolume, newValue));
        }
    }
}
