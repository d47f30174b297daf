using UnityEngine;

/// <summary>
/// One named clip with its settings; AudioManager gives it its own AudioSource.
/// </summary>
[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    [Range(0f, 1f)] public float volume = 1;
    public float pitch = 1;
    public bool loop;
    [HideInInspector] public AudioSource source;
}
