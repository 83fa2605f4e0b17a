/*
 * Plays or stops the AudioSource on this GameObject, doing nothing when there is none; each call
 * looks the component up afresh.
 */
using UnityEngine;

public class PlaySounds : MonoBehaviour
{
    public void PlaySound()
    {
        AudioSource source = GetComponent<AudioSource>();
        if (source != null)
        {
            source.Play();
        }
    }

    public void StopSound()
    {
        AudioSource source = GetComponent<AudioSource>();
        if (source != null)
        {
            source.Stop();
        }
    }
}
