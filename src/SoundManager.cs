using UnityEngine;

/// <summary>
/// Plays the music and the sound effects on two sources of its own.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    private AudioSource _music;
    private AudioSource _effects;

    void Awake()
    {
        _music = gameObject.AddComponent<AudioSource>();
        _effects = gameObject.AddComponent<AudioSource>();
    }

    public void SetMusicMute(bool mute)
    {
        _music.mute = mute;
        Debug.Log("Music mute " + mute);
    }

    public void PlaySound(AudioClip clip)
    {
        _effects.PlayOneShot(clip);
    }
}
