using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by their clip's name. One instance lives across scene loads: the copy in
/// a reloaded scene destroys itself.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    private Dictionary<string, AudioSource> sounds;

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

        sounds = new Dictionary<string, AudioSource>();
        foreach (AudioSource source in GetComponents<AudioSource>())
        {
            sounds.Add(source.clip.name, source);
        }
    }

    public void Play(string name)
    {
        sounds[name].Play();
    }

    public void Stop(string name)
    {
        sounds[name].Stop();
    }

    // Starts the sound only when it is not already playing, so it can be called every frame.
    public void PlaySafe(string name)
    {
        if (!sounds[name].isPlaying)
        {
            sounds[name].Play();
        }
    }
}
