// Stands in for the Unity engine's Animator: holds its parameters and the state last played, animates nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string playing;
        [NonSerialized]
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized]
        public readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        [NonSerialized]
        public readonly HashSet<string> triggers = new HashSet<string>();

        public void Play(string stateName)
        {
            playing = stateName;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        /// <summary>
        /// Names stay in the set for good; in Unity a transition that uses a trigger resets it.
        /// </summary>
        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }
}
