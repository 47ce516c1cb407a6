/*
 * Swaps audio clips inside Timeline assets played by several PlayableDirectors. Each public method
 * names which directors get the clip. They all walk every output track, skip non-audio tracks, and
 * replace the clip in each clip's AudioPlayableAsset; the assets are edited in place.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

public class TimeLineUpgrade : MonoBehaviour
{
    public PlayableDirector initialTL;
    public PlayableDirector bossTL; 
    public PlayableDirector saBombTL; 
    public PlayableDirector saRayTL;
    public PlayableDirector saGunshipTL;
    public PlayableDirector saJulkTL;




    public void PonerClipRayLoaderClip(AudioClip clip)
    {
        PonerClipEnDirector(saRayTL, clip);
    }
    
    public void PonerClipGolpeCamaraHeavyBoss(AudioClip clip)
    {
        PonerClipEnDirector(saGunshipTL, clip);
        PonerClipEnDirector(saJulkTL, clip);
    }

    public void PonerClipGolpeCamara(AudioClip clip)
    {
        PonerClipEnDirector(bossTL, clip);
        PonerClipEnDirector(saBombTL, clip);
    }

    public void PonerClipShipEngineSpace(AudioClip clip, int level)
    {
        // The intro director is stopped and not restarted here, so the caller has to play it again
        // to hear the new clip.
        initialTL.Stop();
        TimelineAsset timelineAsset = initialTL.playableAsset as TimelineAsset;

        var tracks = timelineAsset.GetOutputTracks();

        foreach (var track in tracks)
        {
            AudioTrack audioTrack = track as AudioTrack;
            if (audioTrack == null)
                continue;

            var clips = audioTrack.GetClips();
            foreach (var timlineClip in clips)
            {
                AudioPlayableAsset audioAsset = timlineClip.asset as AudioPlayableAsset;
                audioAsset.clip = clip;
                // m_Loop is a non-public field of AudioPlayableAsset, reached by reflection. If it
                // is not found, the clip still changes and looping is left as it was. Level 1
                // turns looping off, and any other level turns it on.
                FieldInfo field = typeof(AudioPlayableAsset).GetField("m_Loop", BindingFlags.NonPublic | BindingFlags.Instance);
                if (level == 1)
                {
                    if (field != null)
                        field.SetValue(audioAsset, false);
                }
                else
                {
                    if (field != null)
                        field.SetValue(audioAsset, true);
                }
            }
        }

    }

    private void PonerClipEnDirector(PlayableDirector director, AudioClip clip)
    {
        // This assumes the director holds a TimelineAsset and that every clip on an audio track
        // carries an AudioPlayableAsset.
        TimelineAsset timelineAsset = director.playableAsset as TimelineAsset;

        var tracks = timelineAsset.GetOutputTracks();

        foreach (var track in tracks)
        {
            AudioTrack audioTrack = track as AudioTrack;
            if (audioTrack == null)
                continue;

            var clips = audioTrack.GetClips();
            foreach (var timlineClip in clips)
            {
                AudioPlayableAsset audioAsset = timlineClip.asset as AudioPlayableAsset;
                audioAsset.clip = clip;
            }
        }
    }
}
