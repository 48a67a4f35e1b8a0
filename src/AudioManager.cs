using UnityEngine;

/// <summary>
/// Holds the scene's sounds and plays them by name; each sound gets its own AudioSource on Awake.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;

    void Awake()
    {
        foreach (Sound sound in sounds)
        {
            sound.source = gameObject.AddComponent<AudioSource>();
            sound.source.clip = sound.clip;
            sound.source.volume = sound.volume;
            sound.source.pitch = sound.pitch;
            sound.source.loop = sound.loop;
        }
    }

    public void Play(string name)
    {
        System.Array.Find(sounds, sound => sound.name == name).source.Play();
    }

    // Playback time of the sound, in seconds
    public float GetTimer(string name)
    {
        return System.Array.Find(sounds, sound => sound.name == name).source.time;
    }
}
