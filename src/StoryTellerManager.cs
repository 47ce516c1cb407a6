/*
 * Each time this object is enabled, a coroutine waits two seconds, sets the storyteller text, then
 * waits until the director's duration has passed since enabling and shows the storyteller with its
 * tap listener. A tap runs RemoveStory, which hides the panel and listener and removes the
 * handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class StoryTellerManager : MonoBehaviour
{
    public StoryTeller storyTeller;
    public PlayableDirector playableDirector;
    CanvasGroup cg;

    void OnEnable()
    {
        double duration = playableDirector.duration;
        StartCoroutine(WaitUntilEnd(duration));

    }
    void RemoveStory()
    {
        cg.gameObject.GetComponent<Animator>().enabled = false;
        cg.gameObject.SetActive(false);
        cg.alpha=0f;
        storyTeller.listenerGO.SetActive(false);
        storyTeller.gameObject.SetActive(false);
        storyTeller.OnListenerClicked -= RemoveStory;
    }


    IEnumerator WaitUntilEnd(double duration)
    {
        yield return new WaitForSeconds(2f);
        storyTeller.SetText("Yeah! That is much better! In this game you will need to upgrade graphics, sound, FX ... everything");        
        // Subtracting the first two seconds makes the total wait equal the director's duration.
        yield return new WaitForSeconds((float)duration-2f);
        cg = storyTeller.GetComponent<CanvasGroup>();
        cg.alpha=1f;
        storyTeller.SetActive(true);
        storyTeller.listenerGO.SetActive(true);
        // Subscribes on every enable; RemoveStory takes it off again on the tap.
        storyTeller.OnListenerClicked += RemoveStory;
    }
}
