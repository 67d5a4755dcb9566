// Stand-in for UnityEngine's AudioSource, AudioClip and UnityEngine.Audio's mixer (timing only, no sound).
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        /// <summary>
        /// A settable field defaulting to one second here, whereas Unity's AudioClip.length is
        /// read-only and taken from the clip's audio data.
        /// </summary>
        public float length = 1;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public AudioMixerGroup outputAudioMixerGroup;
        public AudioClip lastClip;
        [NonSerialized] float left;

        public bool isPlaying { get { return left > 0; } }

        public void Play() { lastClip = clip; left = Len(clip); }

        public void PlayOneShot(AudioClip clip) { lastClip = clip; left = Math.Max(left, Len(clip)); }

        float Len(AudioClip c) { return c == null ? 0 : c.length / pitch; }

        protected internal override void EngineUpdate(float dt) { if (left > 0) left -= dt; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public List<AudioMixerGroup> groups = new List<AudioMixerGroup>();

        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            return groups.FindAll(g => (g.name ?? "").Contains(subPath)).ToArray();
        }
    }

    public class AudioMixerGroup : Object
    {
    }
}
