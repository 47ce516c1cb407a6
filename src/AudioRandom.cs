/*
 * Picks a random clip from MusicClips for the attached AudioSource. On Awake it plays the clip
 * after delay seconds when PlayOnAwake is set, and ChangeClipPlay plays a new pick at once.
 */
using UnityEngine;

public class AudioRandom : MonoBehaviour
{
    public AudioClip[] MusicClips;
    public bool PlayOnAwake = true;
    public float delay = 4;
    private AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        if (PlayOnAwake)
        {
            // The integer overload excludes the upper bound, so every index is in range; the same
            // clip can be picked twice in a row.
            int songIndex = UnityEngine.Random.Range(0, MusicClips.Length);
            audioSource.clip = MusicClips[songIndex];
            audioSource.PlayDelayed(delay);
        }
    }

    public void ChangeClipPlay()
    {
        if (audioSource.enabled)
        {
            // Gets a random number to decide which song will play next
            int songIndex = UnityEngine.Random.Range(0, MusicClips.Length);
            audioSource.clip = MusicClips[songIndex];
            audioSource.Play();
        }
    }
}
