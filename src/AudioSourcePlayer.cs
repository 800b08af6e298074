/*
 * Exposes Play and Stop on the AudioSource that must sit on the same object; the source is cached
 * in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioSourcePlayer : MonoBehaviour
{
    private AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void PlaySource()
    {
        audioSource.Play();
    }

    public void StopSource()
    {
        audioSource.Stop();
    }
}
