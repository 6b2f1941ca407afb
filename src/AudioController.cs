using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the music on its own AudioSource and each sound effect through a PlayAndRemove. Each
/// scene holds its own.
/// </summary>
public class AudioController : MonoBehaviour
{
    public static AudioController Instance;

    public enum SoundType
    {
        Music,
        SoundEffect2D
    }

    public float m_soundVolume = 1f;

    private AudioSource m_musicSource;
    private List<PlayAndRemove> m_soundEffects = new List<PlayAndRemove>();

    void Awake ()
    {
        Instance = this;
        m_musicSource = gameObject.AddComponent<AudioSource>();
    }

    public void Play(AudioClip clip, SoundType type, float volume, bool loop, bool reserved, float duration, float pitch)
    {
        if (type == SoundType.Music)
        {
            m_musicSource.clip = clip;
            m_musicSource.loop = loop;
            m_musicSource.pitch = pitch;
            m_musicSource.volume = m_soundVolume;
            m_musicSource.Play();
        }
        else
        {
            // A sound effect reuses a PlayAndRemove that has finished, or adds a new one.
            PlayAndRemove soundEffect = m_soundEffects.Find(x => !x.IsPlaying);
            if (soundEffect == null)
            {
                soundEffect = gameObject.AddComponent<PlayAndRemove>();
                m_soundEffects.Add(soundEffect);
            }
            soundEffect.Play(clip, loop, volume, duration, pitch);
        }
    }

    /// <summary>
    /// Applies m_soundVolume to the music now playing.
    /// </summary>
    public void SoundVolume()
    {
        m_musicSource.volume = m_soundVolume;
    }
}
