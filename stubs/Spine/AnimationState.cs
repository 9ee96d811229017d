// Stand-in for the Spine runtime (not Spine's code): the animation state that plays named
// animations on tracks and raises Complete, written from the game's calls. There is no skeleton
// data here, so every animation lasts a fixed time.
using System;
using System.Collections.Generic;

namespace Spine
{
    /// <summary>A named animation; without skeleton data each one lasts Duration seconds.</summary>
    public class Animation
    {
        public const float DefaultDuration = 1f;

        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; private set; }
        public float Duration { get; private set; }
    }

    /// <summary>An animation playing on a track of an AnimationState.</summary>
    public class TrackEntry
    {
        internal bool done;

        public TrackEntry(int trackIndex, Animation animation, bool loop)
        {
            TrackIndex = trackIndex;
            Animation = animation;
            Loop = loop;
        }

        public int TrackIndex { get; private set; }
        public Animation Animation { get; private set; }
        public bool Loop { get; private set; }

        /// <summary>Seconds played since the animation was set.</summary>
        public float TrackTime { get; internal set; }
    }

    /// <summary>
    /// Plays one animation per track. Complete is raised each time an animation reaches its end: once
    /// for one that does not loop (it then holds its last pose), at the end of every round for a
    /// looping one, which keeps running.
    /// </summary>
    public class AnimationState
    {
        private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public event Action<TrackEntry> Complete;

        /// <summary>Replaces what plays on the track with the named animation, from its start.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            if (string.IsNullOrEmpty(animationName))
            {
                throw new ArgumentException("Animation name cannot be empty.", nameof(animationName));
            }
            var entry = new TrackEntry(trackIndex, new Animation(animationName, Animation.DefaultDuration), loop);
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>The entry playing on the track, or null.</summary>
        private TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }

        /// <summary>Advances every track by delta seconds.</summary>
        public void Update(float delta)
        {
            foreach (var entry in new List<TrackEntry>(tracks.Values))
            {
                if (entry.done)
                {
                    continue;
                }
                float before = entry.TrackTime;
                entry.TrackTime += delta;
                float length = entry.Animation.Duration;
                if (entry.Loop)
                {
                    // One Complete per round finished in this step.
                    int rounds = length > 0 ? (int)(entry.TrackTime / length) - (int)(before / length) : 1;
                    for (int i = 0; i < rounds && GetCurrent(entry.TrackIndex) == entry; i++)
                    {
                        RaiseComplete(entry);
                    }
                }
                else if (entry.TrackTime >= length)
                {
                    entry.done = true;
                    RaiseComplete(entry);
                }
            }
        }

        private void RaiseComplete(TrackEntry entry)
        {
            var handler = Complete;
            if (handler != null)
            {
                handler(entry);
            }
        }
    }
}
