// A plain stand-in for Unity's engine (UnityEngine), not the engine: Animator keeps parameters and a current state, no state machine.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(int hash, float time) { fullPathHash = hash; normalizedTime = time; }
        public int fullPathHash { get; }
        public float normalizedTime { get; }
        // Every state lasts 1 second in the stand-in.
        public float length => 1f;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        readonly Dictionary<int, int> ints = new Dictionary<int, int>();
        int state;
        float time;

        public float speed { get; set; } = 1f;

        // FNV-1a over the UTF-8 name: the same in every process.
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? "")) { h ^= b; h *= 16777619; }
            return (int)h;
        }

        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        /// <summary>
        /// Any id is stored, where Unity warns about parameters its controller lacks.
        /// </summary>
        public void SetBool(int id, bool value) => bools[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => bools.TryGetValue(id, out bool v) && v;
        public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
        public void SetFloat(int id, float value) => floats[id] = value;
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => floats.TryGetValue(id, out float v) ? v : 0f;
        public void SetInteger(string name, int value) => SetInteger(StringToHash(name), value);
        public void SetInteger(int id, int value) => ints[id] = value;
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => ints.TryGetValue(id, out int v) ? v : 0;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            Play(StringToHash(stateName), layer, normalizedTime);
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (normalizedTime >= 0f) time = normalizedTime;
            else if (stateNameHash != state) time = 0f;
            state = stateNameHash;
        }

        /// <summary>
        /// The layer index is ignored: one state serves all layers, unlike Unity.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state, time);
        /// <summary>
        /// Always false here, where Unity gives true while a layer blends between states.
        /// </summary>
        public bool IsInTransition(int layerIndex) => false;

        void Update() { time += Time.deltaTime * speed; }
    }
}
