// Stand-in for the engine's audio, written for this project from what its scripts and host call.
// It plays nothing: a sound that starts is written to Engine.log, and time tells when it ends.
using System;

namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic,
        Linear
    }

    /// <summary>
    /// A blank placeholder clip: a name and a length in seconds.
    /// </summary>
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        float m_volume = 1;
        float m_startTime = -1;

        public AudioClip clip;
        public bool loop;
        public float pitch = 1;
        public bool playOnAwake = true;
        public AudioRolloffMode rolloffMode;

        public float volume
        {
            get { return m_volume; }
            set { m_volume = Math.Clamp(value, 0f, 1f); }
        }

        // A clip that does not loop stops at its end.
        public bool isPlaying
        {
            get { return m_startTime >= 0 && (loop || Time.time - m_startTime < clip.length); }
        }

        public void Play()
        {
            m_startTime = Time.time;
            Engine.log.Add("sound: " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            m_startTime = -1;
        }
    }
}
