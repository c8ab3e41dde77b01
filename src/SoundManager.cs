using UnityEngine;

/// <summary>
/// Switches the music and the sounds on and off
/// </summary>
public class SoundManager : CustomUnitySingletonPersistent<SoundManager>
{
    public AudioSource music;
    public AudioSource sound;

    public bool musicEnabled
    {
        get { return !music.mute; }
        set { music.mute = !value; }
    }

    public bool soundEnabled
    {
        get { return !sound.mute; }
        set { sound.mute = !value; }
    }
}
