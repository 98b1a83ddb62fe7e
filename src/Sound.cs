using UnityEngine;

/// <summary>
/// One named sound in AudioManager's list: its clip and inspector settings, and the AudioSource
/// that AudioManager adds for it.
/// </summary>
[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    public float volume;
    public float pitch;
    public bool loop;

    [HideInInspector]
    public AudioSource source;
}
