// A plain stand-in for Unity's engine (UnityEngine), not the engine: ParticleSystem keeps play and emission state; no particles exist.
using System;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        bool playing, emitting = true, looping = true;
        float duration = 5f, rateOverTime = 10f, rateOverDistance, elapsed;

        public struct MinMaxCurve
        {
            public float constant { get; set; }
            public MinMaxCurve(float constant) : this() { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        // Like Unity's modules: a copy still writes through to its system.
        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get => ps.emitting; set => ps.emitting = value; }
            public MinMaxCurve rateOverTime { get => ps.rateOverTime; set => ps.rateOverTime = value.constant; }
            public MinMaxCurve rateOverDistance { get => ps.rateOverDistance; set => ps.rateOverDistance = value.constant; }
            // Obsolete in Unity: rateOverTime under its old name.
            public MinMaxCurve rate { get => rateOverTime; set => rateOverTime = value; }
        }

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public float duration { get => ps.duration; set => ps.duration = value; }
            public bool loop { get => ps.looping; set => ps.looping = value; }
        }

        public EmissionModule emission => new EmissionModule(this);
        public MainModule main => new MainModule(this);
        // Obsolete in Unity: emission.enabled under its old name.
        public bool enableEmission { get => emitting; set => emitting = value; }
        public bool isPlaying => playing;

        public void Play(bool withChildren = true) { foreach (var p in Family(withChildren)) p.playing = true; }
        public void Stop(bool withChildren = true) { foreach (var p in Family(withChildren)) { p.playing = false; p.elapsed = 0f; } }
        public bool IsAlive(bool withChildren = true) => Array.Exists(Family(withChildren), p => p.playing);

        ParticleSystem[] Family(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };

        // Unity's playOnAwake default, on every activation of its object; a system that does not loop
        // ends after its duration.
        void OnEnable() => Play(false);
        void Update()
        {
            if (!playing) return;
            elapsed += Time.deltaTime;
            if (!looping && elapsed >= duration) { playing = false; elapsed = 0f; }
        }
    }
}
