using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.Playables;

/// <summary>
/// Swaps the audio on every timeline clip of the listed directors so menu transitions play the
/// given clip.
/// </summary>
public class MenuAudioTimeline : MonoBehaviour {

    public PlayableDirector[] transitionDirector;

    public void PonerClipTransition(AudioClip clip)
    {
        foreach(PlayableDirector director in transitionDirector)
        {
            // Stopped first so the clip change applies the next time the director plays.
            director.Stop();
            TimelineAsset myTimeline = director.playableAsset as TimelineAsset;

            foreach (TrackAsset track in myTimeline.GetOutputTracks() )
            {
                AudioTrack audioTrack = (track as AudioTrack);
                // Only audio tracks carry a clip to replace; other track kinds are skipped.
                if (audioTrack == null)
                    continue;
                //a AudioTrack is a TrackAsset, so let's get all the timelineClips.
                IEnumerable<TimelineClip> clips = audioTrack.GetClips();

                //These clips need to be cast into an AudioPlayableAsset - we can then change the clip we want.
                foreach (TimelineClip timelineClip in clips)
                {
                    AudioPlayableAsset audioAsset = timelineClip.asset as AudioPlayableAsset;
                    audioAsset.clip = clip;
                }
            }
        }
    }
}
