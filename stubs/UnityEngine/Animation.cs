// Stands in for the Unity engine's legacy Animation: plays the clips added to it for their length, calling their events on its GameObject; a clip never added plays for the frame it is started in.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public string playing;
        public AnimationClip clip;
        public bool playAutomatically = true;
        private readonly List<string> clipNames = new List<string>();
        private readonly List<AnimationClip> clips = new List<AnimationClip>();
        [NonSerialized]
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        [NonSerialized]
        private AnimationClip current;
        [NonSerialized]
        private string queued;
        [NonSerialized]
        private float playedAt = float.NegativeInfinity;
        [NonSerialized]
        private float reached;
        [NonSerialized]
        private int plays;
        [NonSerialized]
        private bool live;

        /// <summary>
        /// A name with no state gets a new, empty state here, where Unity gives null; playback
        /// never reads these states, so their values change nothing.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState state))
                {
                    state = new AnimationState();
                    state.name = name;
                    states[name] = state;
                }
                return state;
            }
        }

        public bool isPlaying
        {
            get { return current != null || Time.time <= playedAt; }
        }

        public bool IsPlaying(string name)
        {
            return isPlaying && playing == name;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            clipNames.Add(newName);
            clips.Add(clip);
        }

        public AnimationClip GetClip(string name)
        {
            int i = clipNames.IndexOf(name);
            return i >= 0 ? clips[i] : null;
        }

        public void Play()
        {
            Start(clip != null ? clip.name : null, clip);
        }

        /// <summary>
        /// Returns nothing here; Unity's Play returns false for a clip it cannot find.
        /// </summary>
        public void Play(string animation)
        {
            Start(animation, GetClip(animation));
        }

        /// <summary>
        /// Only one queued name is held, so a second call before the first starts replaces it;
        /// Unity queues each one.
        /// </summary>
        public void PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers)
        {
            if (queue == QueueMode.CompleteOthers && current != null)
            {
                queued = animation;
            }
            else
            {
                Play(animation);
            }
        }

        /// <summary>
        /// Plays the clip outright and ends the current one; Unity's Blend leaves other animations
        /// playing.
        /// </summary>
        public void Blend(string animation)
        {
            Play(animation);
        }

        /// <summary>
        /// fadeLength is ignored and the switch is instant; Unity fades the new clip in over that
        /// time.
        /// </summary>
        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        public void CrossFadeQueued(string animation, float fadeLength)
        {
            PlayQueued(animation);
        }

        public void Stop()
        {
            current = null;
            queued = null;
            playedAt = float.NegativeInfinity;
            plays++;
        }

        public void Stop(string name)
        {
            if (playing == name)
            {
                Stop();
            }
        }

        private void Start(string animation, AnimationClip played)
        {
            playing = animation;
            current = enabled && owner.activeInHierarchy ? played : null;
            queued = null;
            playedAt = Time.time;
            reached = -1f;
            plays++;
        }

        internal override void Refresh()
        {
            bool now = enabled && !destroyed && owner != null && owner.activeInHierarchy;
            if (EngineHost.loading || now == live)
            {
                return;
            }
            live = now;
            if (!live)
            {
                Stop();
            }
            else if (playAutomatically && clip != null)
            {
                Play();
            }
        }

        internal void Tick()
        {
            if (!live || current == null || Time.time == playedAt)
            {
                return;
            }
            AnimationClip played = current;
            int play = plays;
            float elapsed = Time.time - playedAt;
            foreach (AnimationEvent e in played.events)
            {
                if (plays != play)
                {
                    return;
                }
                if (e.time > reached && e.time <= elapsed)
                {
                    Fire(e);
                }
            }
            if (plays != play)
            {
                return;
            }
            reached = elapsed;
            if (elapsed >= played.length)
            {
                string next = queued;
                Stop();
                if (next != null)
                {
                    Play(next);
                }
            }
        }

        private void Fire(AnimationEvent e)
        {
            bool received = false;
            foreach (Component c in owner.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                MethodInfo m = b != null ? EngineHost.FindMethod(b.GetType(), e.functionName) : null;
                if (m != null)
                {
                    ParameterInfo[] parameters = m.GetParameters();
                    EngineHost.Send(b, e.functionName, parameters.Length == 0 ? null : e.ArgumentFor(parameters[0].ParameterType));
                    received = true;
                }
            }
            if (!received)
            {
                Debug.LogError("AnimationEvent '" + e.functionName + "' on animation '" + playing + "' has no receiver!");
            }
        }
    }
}
