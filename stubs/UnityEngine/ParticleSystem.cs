// Stands in for the Unity engine's ParticleSystem: holds its settings and its particles, which live out their lifetime on the frame clock; draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position;
            public Vector3 velocity;
            public float size;
            public float startLifetime;
            public float lifetime;
            public Color32 color;
        }

        public float emissionRate = 10f;
        public float startLifetime = 5f;
        public float startSpeed = 5f;
        public Color startColor = Color.white;
        public ParticleSystemSimulationSpace simulationSpace;
        private bool playing;
        [NonSerialized]
        private readonly List<Particle> particles = new List<Particle>();
        [NonSerialized]
        private readonly List<float> births = new List<float>();

        public bool isPlaying
        {
            get { return playing; }
        }

        public int particleCount
        {
            get
            {
                for (int i = particles.Count - 1; i >= 0; i--)
                {
                    // Age is measured from Time.time whether or not the system is playing, so
                    // paused particles still expire, unlike Unity, where Pause freezes them.
                    if (Time.time - births[i] >= particles[i].startLifetime)
                    {
                        particles.RemoveAt(i);
                        births.RemoveAt(i);
                    }
                }
                return particles.Count;
            }
        }

        /// <summary>
        /// Plays only this system and emits nothing over time; Unity's Play() includes child
        /// systems by default and emits at emissionRate.
        /// </summary>
        public void Play()
        {
            playing = true;
        }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem system in withChildren ? transform.GetComponentsInChildren<ParticleSystem>() : new[] { this })
            {
                system.playing = true;
            }
        }

        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem system in withChildren ? transform.GetComponentsInChildren<ParticleSystem>() : new[] { this })
            {
                system.playing = false;
            }
        }

        public void Stop()
        {
            playing = false;
        }

        public void Clear()
        {
            particles.Clear();
            births.Clear();
        }

        public void Emit(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Particle particle = new Particle();
                // Particles never move here; Unity advances them by their velocity each frame.
                particle.velocity = new Vector3(0f, 0f, startSpeed);
                particle.size = 1f;
                particle.startLifetime = startLifetime;
                particle.lifetime = startLifetime;
                particle.color = startColor;
                particles.Add(particle);
                births.Add(Time.time);
            }
        }

        public int GetParticles(Particle[] target)
        {
            int count = System.Math.Min(particleCount, target.Length);
            for (int i = 0; i < count; i++)
            {
                Particle particle = particles[i];
                particle.lifetime = particle.startLifetime - (Time.time - births[i]);
                target[i] = particle;
            }
            return count;
        }

        public void SetParticles(Particle[] source, int size)
        {
            Clear();
            for (int i = 0; i < size && i < source.Length; i++)
            {
                particles.Add(source[i]);
                births.Add(Time.time - (source[i].startLifetime - source[i].lifetime));
            }
        }
    }
}
