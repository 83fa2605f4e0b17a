// Stands in for the Unity engine's legacy Animation: records what plays; the clips are missing, so a clip plays for the frame it is started in.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public string playing;
        private float playedAt = float.NegativeInfinity;
        [NonSerialized]
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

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
            get { return Time.time <= playedAt; }
        }

        public bool IsPlaying(string name)
        {
            return isPlaying && playing == name;
        }

        public void Play()
        {
            Start(null);
        }

        public void Play(string animation)
        {
            Start(animation);
        }

        public void PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers)
        {
            Start(animation);
        }

        public void Blend(string animation)
        {
            Start(animation);
        }

        public void CrossFade(string animation, float fadeLength)
        {
            Start(animation);
        }

        public void CrossFadeQueued(string animation, float fadeLength)
        {
            Start(animation);
        }

        public void Stop()
        {
            playedAt = float.NegativeInfinity;
        }

        public void Stop(string name)
        {
            if (playing == name)
            {
                Stop();
            }
        }

        private void Start(string animation)
        {
            playing = animation;
            playedAt = Time.time;
        }
    }
}
