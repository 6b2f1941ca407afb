/*
 * Plays one clip at a time on an AudioSource added to this GameObject on first use, then stops it
 * after a timed delay.
 */
using UnityEngine;

public class PlayAndRemove : MonoBehaviour {

    AudioSource audioSource;

    public bool IsPlaying {
        get { return audioSource.isPlaying; }
    }

    public void Play(AudioClip audioClip, bool loop, float volume, float duration, float pitch) {

        if (!audioSource) {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
        audioSource.playOnAwake = false;
        audioSource.rolloffMode = AudioRolloffMode.Linear;

        audioSource.clip = audioClip;
        audioSource.loop = loop;
        audioSource.volume = volume;
        audioSource.pitch = pitch;
        audioSource.Play();

        CancelInvoke("RemoveAudio");
        // A duration of zero uses the clip length, and cancelling first means only the latest
        // call's timer stops the sound.
        Invoke("RemoveAudio", (duration == 0) ? audioClip.length : duration);
    }

    void RemoveAudio() {
        audioSource.Stop();
    }
}
