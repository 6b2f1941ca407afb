/*
 * Returns a random clip from this character's assigned sound clips.
 */
using UnityEngine;

public class CharacterSounds : MonoBehaviour
{
    public AudioClip[] characterSounds;
    

    public AudioClip RandomSound()
    {
        return characterSounds[Random.Range(0,characterSounds.Length)];
    }
}
