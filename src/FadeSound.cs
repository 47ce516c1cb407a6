/*
 * Fades the attached AudioSource's volume between 0 and 1, once at Start in the direction set by
 * fadeType and again on demand when a clip is swapped.
 */
using System.Collections;
using UnityEngine;

public class FadeSound : MonoBehaviour
{
    public enum Fade { In, Out }

    public float fadeTime = 4.0f;
    public float startDelay;

    private AudioSource audioSource;

    public Fade fadeType;

    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        StartCoroutine(FadeAudio(fadeTime, fadeType, startDelay));
    }

    public void PonerClipConFadeOutFadeIn(AudioClip clip)
    {
        // Fade out ends around 2.75 s, the clip swaps at 3 s, and the fade in starts with it.
        StartCoroutine(FadeAudio(2.75f, Fade.Out, startDelay));
        StartCoroutine(PonerClip(clip, 3));
        StartCoroutine(FadeAudio(3, Fade.In, 3));
    }

    private IEnumerator PonerClip(AudioClip clip, float timer)
    {
        yield return new WaitForSeconds(timer);
        audioSource.clip = clip;
        audioSource.Play();
    }

    /// <summary>
    /// After delay seconds, i rises by deltaTime / timer each step and the volume is lerped from
    /// start to end, so timer 4 fades over roughly 4 seconds; Lerp clamps the last overshoot of i
    /// past 1.
    /// </summary>
    private IEnumerator FadeAudio(float timer, Fade fadeType, float delay)
    {
        yield return new WaitForSeconds(delay);

        float start = fadeType == Fade.In ? 0.0f : 1.0f;
        float end = fadeType == Fade.In ? 1.0f : 0.0f;

        var i = 0.0f;
        var step = 1.0f / timer;

        while (i <= 1.0f)
        {
            i += step * Time.deltaTime;
            audioSource.volume = Mathf.Lerp(start, end, i);
            yield return new WaitForSeconds(step * Time.deltaTime);
        }
    }
}
