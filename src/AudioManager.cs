/*
 * Keeps one audio player alive across scene loads and gives every configured Sound its own
 * AudioSource when it starts up. General sounds and music are played by name. Footsteps and
 * brushing noises are picked at random. The music list and the general list can each be stopped as
 * a group. The play calls rely on Awake having filled in each Sound's source first.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public List<Sound> sounds;
    public List<Sound> steps;
    public List<Sound> toothBrush;
    public List<Sound> music;
    [HideInInspector] public Sound currentTheme;
    public static AudioManager instance;
    /// <summary>
    /// A second copy, such as one made when a scene holding this object loads again, destroys
    /// itself and returns before adding any AudioSources, so the sources are created only once.
    /// </summary>
    private void Awake()
    {

        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(gameObject);
        } else {
            Destroy(gameObject);
            return;
        }

        // Clip, volume, pitch and loop are copied into the AudioSource once, so later changes to a
        // Sound's numbers do not reach its source.
        foreach (Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }

        foreach (Sound s in music)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }

        foreach (Sound s in steps)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }

        foreach (Sound s in toothBrush)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;
        }
    }

    public void Play (string name)
    {
        // Find returns the first entry with a matching name, so a duplicate name hides the later
        // entries, and an unknown name plays nothing.
        Sound s = sounds.Find(sound => sound.name == name);

        if ( s != null) {
            s.source.Play();
        }
        return;
    }

    public void LatePlay(string name)
    {
        Sound s = sounds.Find(sound => sound.name == name);

        if (s != null) {
            // The ulong overload of Play delays the start by a count of samples measured at 44.1
            // kHz, so 5 * 44100 is about five seconds.
            s.source.Play(5 * 44100);
        }
        return;
    }

    public void PlayRandomStep()
    {
        // Integer Random.Range leaves out the upper bound, so the index stays in range as long as
        // steps is not empty.
        int choose = Random.Range(0, steps.Count);
        steps[choose].source.Play();
    }

    public void PlayRandomToothBrush()
    {
        int choose = Random.Range(0, toothBrush.Count);
        toothBrush[choose].source.Play();
    }

    public void PlayMusic(string name)
    {
        Sound s = music.Find(sound => sound.name == name);

        if (s != null) {
            s.source.Play();
        }
        return;
    }

    public void StopMusic()
    {
        for( int i = 0; i < music.Count; i++) {
            music[i].source.Stop();
        }
    }

    public void StopSounds()
    {
        for (int i = 0; i < sounds.Count; i++) {
            sounds[i].source.Stop();
        }
    }

    public void RestartMusic()
    {
        currentTheme.source.Play();
    }
}
