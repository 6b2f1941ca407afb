/*
 * Plays menu music and effects through the shared AudioController instance. Start caches the
 * instance and starts ST_MainSound as SoundType.Music. Every public method plays one assigned clip
 * as SoundType.SoundEffect2D with the same arguments; these calls differ from the music call only
 * in the sound type and the fourth argument.
 */
using UnityEngine;

public class SoundsOnMenu : MonoBehaviour
{
    private AudioController m_AudioController;

    public AudioClip SFX_ButtonSelect;
    public AudioClip SFX_Char_SelectOnPress;
    public AudioClip SFX_Char_UnselectOnPress;
    public AudioClip SFX_Main_BackMenu;
    public AudioClip SFX_Main_SelectButton;
    public AudioClip ST_MainSound;
    public AudioClip SFX_ImpossibleConfirm;
    public AudioClip SFX_ConfirmClick;

    // Use this for initialization
    void Start ()
    {

        // The instance must already exist when Start runs, because every method here uses this
        // cached reference.
        m_AudioController = AudioController.Instance;

        m_AudioController.Play(ST_MainSound, AudioController.SoundType.Music, 1f, true, false, 0f, 1f);

    }

    /// <summary>
    /// Played on each up or down step through the characters on the selection screen.
    /// </summary>
    public void ButtonsUpAndDown()
    {
        m_AudioController.Play(SFX_ButtonSelect, AudioController.SoundType.SoundEffect2D, 1f, false, false, 0f, 1f);
    }

    public void SelectedCharacter()
    {
        m_AudioController.Play(SFX_Char_SelectOnPress, AudioController.SoundType.SoundEffect2D, 1f, false, false, 0f, 1f);
    }

    public void UnselectCharacter()
    {
        m_AudioController.Play(SFX_Char_UnselectOnPress, AudioController.SoundType.SoundEffect2D, 1f, false, false, 0f, 1f);
    }

    /// <summary>
    /// Played when B is pressed with no players in and when the last player leaves the selection.
    /// </summary>
    public void BackToMainMenu()
    {
        m_AudioController.Play(SFX_Main_BackMenu, AudioController.SoundType.SoundEffect2D, 1f, false, false, 0f, 1f);
    }

    public void GoToCharacterSelection()
    {
        m_AudioController.Play(SFX_Main_SelectButton, AudioController.SoundType.SoundEffect2D, 1f, false, false, 0f, 1f);
    }

    /// <summary>
    /// Played when the only player, already confirmed, presses A again.
    /// </summary>
    public void ImpossibleToConfirm()
    {
        m_AudioController.Play(SFX_ImpossibleConfirm, AudioController.SoundType.SoundEffect2D, 1f, false, false, 0f, 1f);
    }

    /// <summary>
    /// Played when the choices are sent to the game, just before the fade begins.
    /// </summary>
    public void ClickToProceed()
    {
        m_AudioController.Play(SFX_ConfirmClick, AudioController.SoundType.SoundEffect2D, 1f, false, false, 0f, 1f);
    }
}
