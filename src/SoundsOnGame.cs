using UnityEngine;

/// <summary>
/// Match sounds played through the scene's AudioController.
/// </summary>
public class SoundsOnGame : MonoBehaviour
{
    private AudioController m_AudioController;

    public AudioClip SFX_Hit;
    public AudioClip SFX_Jump;

    // Use this for initialization
    void Start ()
    {
        m_AudioController = AudioController.Instance;
    }

    public void HitSound()
    {
        m_AudioController.Play(SFX_Hit, AudioController.SoundType.SoundEffect2D, 1f, false, false, 0f, 1f);
    }

    public void JumpSound()
    {
        m_AudioController.Play(SFX_Jump, AudioController.SoundType.SoundEffect2D, 1f, false, false, 0f, 1f);
    }

    /// <summary>
    /// Plays the character's voice that it is handed.
    /// </summary>
    public void SuperJumpSound(AudioClip characterVoice)
    {
        m_AudioController.Play(characterVoice, AudioController.SoundType.SoundEffect2D, 1f, false, false, 0f, 1f);
    }
}
