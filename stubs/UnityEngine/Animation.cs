// Stand-in for the Unity engine (UnityEngine): Animation, Animator and clips. Nothing moves, so a Play ends at once
// (the clip's events added by code are sent to the object then).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2
    }

    public sealed class AnimationEvent
    {
        public string stringParameter { get; set; }
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
        public string functionName { get; set; }
        public float time { get; set; }
        public SendMessageOptions messageOptions { get; set; }
        public AnimationState animationState { get; internal set; }
    }

    public sealed class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;

        public AnimationEvent[] events
        {
            get { return m_Events.ToArray(); }
            set
            {
                m_Events.Clear();
                if (value != null)
                {
                    m_Events.AddRange(value);
                }
            }
        }

        public void AddEvent(AnimationEvent evt)
        {
            if (evt != null)
            {
                m_Events.Add(evt);
            }
        }
    }

    public class TrackedReference
    {
    }

    public sealed class AnimationState : TrackedReference
    {
        public bool enabled { get; set; }
        public float weight { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public float time { get; set; }
        public float normalizedTime { get; set; }
        public float speed { get; set; } = 1f;
        public float normalizedSpeed { get; set; } = 1f;
        public string name { get; set; }
        public int layer { get; set; }
        public AnimationClip clip { get; internal set; }

        public float length
        {
            get { return clip != null ? clip.length : 0f; }
        }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        private readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        private string m_Default;

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }

        public bool isPlaying
        {
            // Always false, unlike Unity, where it stays true while a clip plays; Play here ends
            // at once.
            get { return false; }
        }

        private AnimationState State(string name)
        {
            AnimationState s;
            // Unlike Unity, where an unknown name gives null from the indexer and GetClip, a
            // lookup here makes and keeps an empty state and clip, so GetClipCount also counts
            // names only looked up.
            if (!m_States.TryGetValue(name, out s))
            {
                // A copy (Instantiate) keeps the default clip but not the states: its state is made from it again.
                AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip();
                c.name = name;
                s = new AnimationState();
                s.name = name;
                s.clip = c;
                m_States[name] = s;
            }
            return s;
        }

        public AnimationState this[string name]
        {
            get { return State(name); }
        }

        public AnimationClip GetClip(string name)
        {
            return State(name).clip;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = State(newName);
            s.clip = clip;
        }

        public void RemoveClip(string clipName)
        {
            m_States.Remove(clipName);
        }

        public int GetClipCount()
        {
            return m_States.Count;
        }

        public bool Play()
        {
            string name = m_Default ?? (clip != null ? clip.name : null);
            if (name == null)
            {
                foreach (string key in m_States.Keys)
                {
                    name = key;
                    break;
                }
            }
            if (name == null)
            {
                return isActiveAndEnabled;
            }
            return Play(name);
        }

        public bool Play(PlayMode mode)
        {
            return Play();
        }

        public bool Play(string animation)
        {
            return Play(animation, PlayMode.StopSameLayer);
        }

        // Ends at once: the clip's events go to the object right away.
        public bool Play(string animation, PlayMode mode)
        {
            if (!isActiveAndEnabled || animation == null)
            {
                return false;
            }
            m_Default = animation;
            AnimationState s = State(animation);
            s.time = s.length;
            s.normalizedTime = 1f;
            foreach (AnimationEvent e in new List<AnimationEvent>(s.clip.m_Events))
            {
                if (string.IsNullOrEmpty(e.functionName) || gameObject == null)
                {
                    continue;
                }
                e.animationState = s;
                Messages.SendAnimationEvent(gameObject, e);
            }
            return true;
        }

        public AnimationState CrossFade(string animation)
        {
            // CrossFade and PlayQueued play at once here, with no blend or wait for the current
            // clip as in Unity.
            Play(animation);
            return State(animation);
        }

        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        public void CrossFade(string animation, float fadeLength, PlayMode mode)
        {
            Play(animation);
        }

        public AnimationState PlayQueued(string animation)
        {
            Play(animation);
            return State(animation);
        }

        public AnimationState PlayQueued(string animation, QueueMode queue)
        {
            return PlayQueued(animation);
        }

        public void Stop()
        {
        }

        public void Stop(string name)
        {
        }

        public void Rewind()
        {
        }

        public void Rewind(string name)
        {
        }

        public void Sample()
        {
        }

        public bool IsPlaying(string name)
        {
            return false;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<AnimationState>(m_States.Values).GetEnumerator();
        }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime { get; set; }
        public float length { get; set; }
        public int nameHash { get; set; }
        public int fullPathHash { get; set; }
        public int shortNameHash { get; set; }

        public bool IsName(string name)
        {
            // Always false, unlike Unity, which compares the name with the current state.
            return false;
        }
    }

    // Keeps the parameters it is given.
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }

        public void SetInteger(string name, int value) { m_Values[name] = value; }
        public int GetInteger(string name) { object v; return m_Values.TryGetValue(name, out v) && v is int ? (int)v : 0; }
        public void SetFloat(string name, float value) { m_Values[name] = value; }
        public float GetFloat(string name) { object v; return m_Values.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
        public void SetBool(string name, bool value) { m_Values[name] = value; }
        public bool GetBool(string name) { object v; return m_Values.TryGetValue(name, out v) && v is bool && (bool)v; }
        /// <summary>
        /// Unlike Unity, where a transition consumes a trigger, a trigger stays set here until
        /// ResetTrigger.
        /// </summary>
        public void SetTrigger(string name) { m_Values[name] = true; }
        public void ResetTrigger(string name) { m_Values.Remove(name); }
        public void Play(string stateName) { }
        public void Play(string stateName, int layer) { }
        public void Play(string stateName, int layer, float normalizedTime) { }
        public void CrossFade(string stateName, float transitionDuration) { }
        public void Rebind() { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            // Every layer reports a finished state here, with zero length and hashes.
            info.normalizedTime = 1f;
            return info;
        }

        public static int StringToHash(string name)
        {
            // Uses string.GetHashCode, so the ids differ from Unity's.
            return name == null ? 0 : name.GetHashCode();
        }
    }
}
