// Stand-in for Unity's asset and built-in component types: Texture, Texture2D, AnimationClip,
// Animation, Rigidbody, AudioSource, Collider and SphereCollider.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
        /// <summary>True for PNG data; nothing is drawn here, so the pixels are not kept.</summary>
        public bool LoadImage(byte[] data)
        {
            byte[] png = { 0x89, 0x50, 0x4E, 0x47 };
            // Only PNG data gives true here; Unity's LoadImage also accepts JPG.
            return data != null && data.Take(4).SequenceEqual(png);
        }
    }

    public class AnimationClip : Object { }

    public class AnimationState
    {
        public float speed = 1;
        public string name;
    }

    public class Animation : Behaviour
    {
        public List<AnimationClip> clips = new List<AnimationClip>();
        [NonSerialized] Dictionary<string, AnimationState> states;
        [NonSerialized] string playing;

        public void AddClip(AnimationClip clip, string newName) { clip.name = newName; clips.Add(clip); }
        public AnimationState this[string name]
        {
            get
            {
                if (clips.All(c => c.name != name)) return null;
                states = states ?? new Dictionary<string, AnimationState>();
                if (!states.ContainsKey(name)) states[name] = new AnimationState { name = name };
                return states[name];
            }
        }
        public bool Play(string animation)
        {
            if (this[animation] == null) return false;
            // Nothing advances the clip here, so isPlaying stays true until Stop; in Unity it
            // turns false when a non-looping clip ends.
            playing = animation;
            return true;
        }
        public void Stop() { playing = null; }
        public bool isPlaying { get { return playing != null; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool freezeRotation;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        internal virtual float Radius { get { return 0.5f; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius { get { return radius; } }
    }
}
