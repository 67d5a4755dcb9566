// Stand-in for UnityEngine's Animator, AnimatorStateInfo, controllers, AnimationClip and legacy Animation (state bookkeeping, no skinning).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public string defaultState = "Idle";
        public Dictionary<string, string> triggers = new Dictionary<string, string>();
        public Dictionary<string, float> lengths = new Dictionary<string, float>();
        public Dictionary<string, string> exits = new Dictionary<string, string>();
        // A bool parameter moves to its state while true, and back to the default state when it drops.
        public Dictionary<string, string> bools = new Dictionary<string, string>();
        // A state's clip events: at each pass of that normalized time, the method is sent to the Animator's object.
        public Dictionary<string, (float at, string method, object arg)[]> events = new Dictionary<string, (float, string, object)[]>();
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        public AnimationClip this[string name]
        {
            get { AnimationClip c; clips.TryGetValue(name, out c); return c; }
            set { clips[name] = value; }
        }
    }

    public sealed class AnimationClip : Object
    {
    }

    public struct AnimatorStateInfo
    {
        string full;
        float time;

        internal AnimatorStateInfo(string full, float time) { this.full = full; this.time = time; }

        public float normalizedTime { get { return time; } }
        public int shortNameHash { get { return Animator.StringToHash(full.Substring(full.LastIndexOf('.') + 1)); } }

        public bool IsName(string name)
        {
            return name == full || name == full.Substring(full.LastIndexOf('.') + 1) || "Base Layer." + name == full;
        }
    }

    public class Animator : Behaviour
    {
        const string Layer = "Base Layer.";
        public RuntimeAnimatorController runtimeAnimatorController;
        [NonSerialized] string state;
        [NonSerialized] float time;
        [NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] Dictionary<string, float> floats = new Dictionary<string, float>();

        RuntimeAnimatorController Ctl
        {
            get
            {
                RuntimeAnimatorController c = runtimeAnimatorController;
                while (c is AnimatorOverrideController) c = ((AnimatorOverrideController)c).runtimeAnimatorController;
                return c;
            }
        }

        string State
        {
            get
            {
                if (state == null) state = Full(Ctl != null ? Ctl.defaultState : "Idle");
                return state;
            }
        }

        static string Full(string s) { return s.StartsWith(Layer) ? s : Layer + s; }

        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char ch in name) { h ^= ch; h *= 16777619; }
            return (int)h;
        }

        /// <summary>
        /// layerIndex is ignored; Unity keeps a separate state for each layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(State, time); }

        public void Play(string stateName) { state = Full(stateName); time = 0; }

        /// <summary>
        /// A trigger plays its mapped state, or a state of its own name, at once, where Unity sets
        /// a parameter for transitions to consume.
        /// </summary>
        public void SetTrigger(string name)
        {
            string s;
            Play(Ctl != null && Ctl.triggers.TryGetValue(name, out s) ? s : name);
        }

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            bools[name] = value;
            string s;
            if (was == value || Ctl == null || !Ctl.bools.TryGetValue(name, out s)) return;
            if (value) Play(s);
            else if (State == Full(s)) Play(Ctl.defaultState);
        }

        public bool GetBool(string name) { bool v; bools.TryGetValue(name, out v); return v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; floats.TryGetValue(name, out v); return v; }

        /// <summary>
        /// A state runs for its listed length, else one second, then plays its exit state if it has
        /// one, with none of Unity's transition conditions or blending.
        /// </summary>
        protected internal override void EngineUpdate(float dt)
        {
            string s = State;
            float len = 1;
            RuntimeAnimatorController c = Ctl;
            if (c != null && !c.lengths.TryGetValue(s, out len) && !c.lengths.TryGetValue(s.Substring(Layer.Length), out len)) len = 1;
            float was = time;
            time += dt / len;
            (float at, string method, object arg)[] evs;
            if (c != null && c.events.TryGetValue(s.Substring(Layer.Length), out evs))
                foreach (var e in evs)
                    if (Math.Floor(was - e.at) < Math.Floor(time - e.at)) gameObject.SendMessage(e.method, e.arg);
            string next;
            if (time >= 1 && c != null && c.exits.TryGetValue(s.Substring(Layer.Length), out next)) Play(next);
        }
    }

    public sealed class Animation : Behaviour
    {
        public string lastClip;

        /// <summary>
        /// Records the name and returns true even for a missing clip, where Unity plays it and
        /// returns false when it cannot.
        /// </summary>
        public bool Play(string animation) { lastClip = animation; return true; }
    }
}
