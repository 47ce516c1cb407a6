/*
 * Stops every PlayableDirector on this object and its active children except the one passed in, so
 * that one timeline plays alone; directors are collected once in Start, so directors added later
 * are not stopped.
 */
using UnityEngine;
using UnityEngine.Playables;

public class TimelineController : MonoBehaviour {
    
    public AudioClip clip;
    public PlayableDirector director;

    private PlayableDirector[] directors;

    // Use this for initialization
    void Start () {
        directors = GetComponentsInChildren<PlayableDirector>();
    }

    public void PararTimelines(PlayableDirector playableDirector)
    {
        foreach (PlayableDirector childDirector in directors)
        {
            if (playableDirector != childDirector)
            {
                childDirector.Stop();
            }
        }
    }
}
