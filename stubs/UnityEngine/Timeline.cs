// Stand-in for Unity's Playables and Timeline (PlayableDirector, PlayableGraph, TimelineAsset, tracks, clips):
// a director plays for its `duration` in game or unscaled time; nothing on its tracks is evaluated.
using System;
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    /// <summary>
    /// A director here only counts its duration in game or unscaled time, scaled by speed, then
    /// stops and raises stopped. Nothing on its tracks is evaluated. A graph stays valid only while
    /// the id it was built with is the director's current graphId.
    /// </summary>
    public enum PlayState { Paused = 0, Playing = 1 }

    public enum DirectorUpdateMode { GameTime = 1, UnscaledGameTime = 2 }

    public abstract class PlayableAsset : ScriptableObject { }

    public interface IPlayable { }

    public struct Playable : IPlayable
    {
        internal PlayableGraph graph;
    }

    /// <summary>Valid from Play() until the director stops (end reached, Stop(), disabled).</summary>
    public struct PlayableGraph
    {
        internal PlayableDirector director;
        internal int id;

        public bool IsValid() => id != 0 && director != null && director.graphId == id;
        public Playable GetRootPlayable(int index) => new Playable { graph = this };
    }

    public static class PlayableExtensions
    {
        public static void SetSpeed<U>(this U playable, double value) where U : struct, IPlayable
        {
            if (playable is Playable p && p.graph.IsValid()) p.graph.director.speed = value;
        }
    }

    public class PlayableDirector : Behaviour
    {
        public PlayableAsset playableAsset;
        public bool playOnAwake = true;
        public DirectorUpdateMode timeUpdateMode = DirectorUpdateMode.GameTime;
        // Length of the timeline in seconds, set by the scene builder.
        public double duration;

        public event Action<PlayableDirector> played;
        public event Action<PlayableDirector> stopped;

        static int lastGraphId;
        internal int graphId;
        internal double time, speed = 1;

        public PlayState state => graphId != 0 ? PlayState.Playing : PlayState.Paused;
        public PlayableGraph playableGraph => new PlayableGraph { director = this, id = graphId };

        public void Play()
        {
            if (graphId != 0) return;
            graphId = ++lastGraphId;
            time = 0;
            speed = 1;
            played?.Invoke(this);
        }

        public void Stop()
        {
            if (graphId == 0) return;
            graphId = 0;
            time = 0;
            stopped?.Invoke(this);
        }

        void OnEnable() { if (playOnAwake) Play(); }
        void OnDisable() => Stop();

        void Update()
        {
            if (graphId == 0) return;
            time += (timeUpdateMode == DirectorUpdateMode.UnscaledGameTime ? Time.unscaledDeltaTime : Time.deltaTime) * speed;
            if (time >= duration) Stop();
        }
    }
}

namespace UnityEngine.Timeline
{
    using UnityEngine.Playables;

    public class TimelineAsset : PlayableAsset
    {
        [SerializeField] internal List<TrackAsset> tracks = new List<TrackAsset>();
        public IEnumerable<TrackAsset> GetOutputTracks() => tracks;
    }

    public abstract class TrackAsset : PlayableAsset
    {
        [SerializeField] internal List<TimelineClip> clips = new List<TimelineClip>();
        public IEnumerable<TimelineClip> GetClips() => clips;
    }

    public class AudioTrack : TrackAsset { }

    [Serializable]
    public class TimelineClip
    {
        public Object asset;
    }

    public class AudioPlayableAsset : PlayableAsset
    {
        public AudioClip clip;
        // Private as in Unity; TimeLineUpgrade sets it by reflection (NonPublic | Instance).
        [SerializeField] private bool m_Loop;
        internal bool loop => m_Loop;
    }
}
