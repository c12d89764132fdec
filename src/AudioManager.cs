/*
 * Each setter takes a float. Music and sound set their AudioSource volume, vibrate turns on for
 * any value above zero, and each value is saved in PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// Âm thanh, nhạc, rung: áp dụng và lưu
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    public AudioSource musicSource;
    public AudioSource soundSource;
    public bool vibrate = true;

    public void OnOffMusic(float value)
    {
        musicSource.volume = value;
        PlayerPrefs.SetFloat("music", value);
    }

    public void OnOffSound(float value)
    {
        soundSource.volume = value;
        PlayerPrefs.SetFloat("sound", value);
    }

    public void OnOffVibrate(float value)
    {
        vibrate = value > 0f;
        PlayerPrefs.SetFloat("vibrate", value);
    }
}
