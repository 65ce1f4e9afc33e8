// Stand-in for Unity's legacy Animation component with its AnimationState and AnimationClip, and the
// Animator (the Unity engine is not on these machines). Nothing is drawn: states advance with
// simulated time in Update, cross-fades move weights, queued clips start when the others end, and
// non-looping clips stop at their end. A clip name without data gets a blank clip of PlaceholderLength.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }

    public class AnimationClip : Object
    {
        /// <summary>Seconds; Host sets it when it knows the clip's length.</summary>
        public float length { get; set; } = Animation.PlaceholderLength;
        public WrapMode wrapMode { get; set; }
    }

    public class AnimationState
    {
        internal float m_fadeTarget, m_fadeRate;
        internal bool m_isClone;

        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip; this.name = name; wrapMode = clip.wrapMode;
        }

        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public bool enabled { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip.length; } }
        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        internal bool Loops { get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong; } }
        /// <summary>Non-looping and stopped with its time at the end it ran towards.</summary>
        internal bool AtEnd { get { return !Loops && (speed < 0f ? time <= 0f : time >= length); } }
        /// <summary>Seconds until the clip (or a looping clip's current cycle) ends.</summary>
        internal float Remaining
        {
            get
            {
                if (speed == 0f || length <= 0f) return speed == 0f ? float.PositiveInfinity : 0f;
                float t = time;
                if (Loops) { t = time % length; if (t < 0f) t += length; }
                return speed > 0f ? (length - t) / speed : t / -speed;
            }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        /// <summary>Length of the blank clip made for a name that no data gave a clip for.</summary>
        public const float PlaceholderLength = 1f;

        class Queued { public AnimationState State; public float Fade; }
        /// <summary>The states; an Instantiate copy shares the original's table and makes its own on first use.</summary>
        class Table
        {
            public Animation Owner;
            public readonly List<AnimationState> States = new List<AnimationState>();
            public readonly List<Queued> Pending = new List<Queued>();
        }

        Table m_table;
        /// <summary>
        /// Stored only: nothing reads it, so states advance even when nothing is seen, unlike
        /// Unity's BasedOnRenderers, which stops animating objects whose renderers are not visible.
        /// </summary>
        public AnimationCullingType cullingType = AnimationCullingType.BasedOnRenderers;

        List<AnimationState> States
        {
            get
            {
                if (m_table == null) m_table = new Table { Owner = this };
                else if (m_table.Owner != (object)this)
                {
                    var copy = new Table { Owner = this };
                    foreach (AnimationState s in m_table.States)
                        if (!s.m_isClone) copy.States.Add(new AnimationState(s.clip, s.name) { speed = s.speed, wrapMode = s.wrapMode });
                    m_table = copy;
                }
                return m_table.States;
            }
        }
        List<Queued> Pending { get { var s = States; return m_table.Pending; } }

        public AnimationState this[string name]
        {
            // A name with no state gets a new blank state on a placeholder clip here, where Unity
            // gives null.
            get
            {
                name = name ?? "";
                AnimationState s = States.FirstOrDefault(x => !x.m_isClone && x.name == name);
                if (s == null)
                {
                    s = new AnimationState(new AnimationClip { name = name }, name);
                    States.Add(s);
                }
                return s;
            }
        }

        public IEnumerator GetEnumerator() { return States.ToArray().GetEnumerator(); }

        public void AddClip(AnimationClip clip, string newName)
        {
            States.RemoveAll(x => !x.m_isClone && x.name == newName);
            States.Add(new AnimationState(clip, newName));
        }

        public bool isPlaying { get { return States.Any(s => s.enabled); } }

        /// <summary>True while the named state, or a queued copy of it, plays.</summary>
        public bool IsPlaying(string name)
        {
            return States.Any(s => s.enabled && (s.name == name || (s.m_isClone && s.name == name + CloneSuffix)));
        }

        public bool Play(string name)
        {
            // Always returns true, even for a name no data gave a clip for, where Unity returns
            // false when there is no clip to play.
            AnimationState target = this[name];
            foreach (AnimationState s in States.ToArray()) if (s != target && s.enabled) StopState(s);
            Begin(target);
            target.weight = 1f;
            target.m_fadeRate = 0f;
            return true;
        }

        public void CrossFade(string name, float fadeLength = 0.3f)
        {
            FadeIn(this[name], fadeLength);
        }

        public AnimationState PlayQueued(string name, QueueMode queue = QueueMode.CompleteOthers)
        {
            return CrossFadeQueued(name, 0f, queue);
        }

        const string CloneSuffix = " - Queued Clone";

        /// <summary>Plays a copy of the named state: now (PlayNow) or once the others have ended (CompleteOthers).</summary>
        public AnimationState CrossFadeQueued(string name, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers)
        {
            AnimationState src = this[name];
            var clone = new AnimationState(src.clip, src.name + CloneSuffix) { speed = src.speed, wrapMode = src.wrapMode, m_isClone = true };
            clone.time = clone.speed < 0f ? clone.length : 0f;
            States.Add(clone);
            if (queue == QueueMode.PlayNow) FadeIn(clone, fadeLength);
            else { Pending.Add(new Queued { State = clone, Fade = fadeLength }); StartDueQueued(); }
            return clone;
        }

        public void Stop()
        {
            Pending.Clear();
            foreach (AnimationState s in States.ToArray()) StopState(s);
        }

        void Update() { Advance(Time.deltaTime); }

        /// <summary>Moves every playing state on by dt seconds of simulated time.</summary>
        internal void Advance(float dt)
        {
            StartDueQueued();
            foreach (AnimationState s in States.ToArray())
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                if (!s.Loops && s.wrapMode != WrapMode.ClampForever && (s.speed > 0f ? s.time >= s.length : s.speed < 0f && s.time <= 0f))
                {
                    s.time = s.speed > 0f ? s.length : 0f;
                    EndState(s);
                    continue;
                }
                if (s.m_fadeRate != 0f)
                {
                    float step = s.m_fadeRate * dt;
                    s.weight = Math.Abs(s.m_fadeTarget - s.weight) <= step ? s.m_fadeTarget : s.weight + Math.Sign(s.m_fadeTarget - s.weight) * step;
                    if (s.weight == s.m_fadeTarget)
                    {
                        s.m_fadeRate = 0f;
                        if (s.m_fadeTarget == 0f) StopState(s);
                    }
                }
            }
            StartDueQueued();
        }

        void StartDueQueued()
        {
            while (Pending.Count > 0)
            {
                Queued q = Pending[0];
                if (States.Any(s => s.enabled && s != q.State && !(s.m_fadeRate != 0f && s.m_fadeTarget == 0f) && s.Remaining > q.Fade)) return;
                Pending.RemoveAt(0);
                FadeIn(q.State, q.Fade);
            }
        }

        void Begin(AnimationState s)
        {
            if (!s.enabled && s.AtEnd) s.time = s.speed < 0f ? s.length : 0f;
            s.enabled = true;
            if (!States.Contains(s)) States.Add(s);
        }

        void FadeIn(AnimationState target, float fadeLength)
        {
            if (fadeLength <= 0f)
            {
                foreach (AnimationState s in States.ToArray()) if (s != target && s.enabled) StopState(s);
                Begin(target);
                target.weight = 1f; target.m_fadeRate = 0f;
                return;
            }
            if (!target.enabled) target.weight = 0f;
            Begin(target);
            target.m_fadeTarget = 1f; target.m_fadeRate = 1f / fadeLength;
            foreach (AnimationState s in States)
                if (s != target && s.enabled) { s.m_fadeTarget = 0f; s.m_fadeRate = 1f / fadeLength; }
        }

        /// <summary>A non-looping state that ran to its end: it stops there, keeping its time.</summary>
        void EndState(AnimationState s)
        {
            s.enabled = false; s.weight = 0f; s.m_fadeRate = 0f;
            if (s.m_isClone) States.Remove(s);
        }

        /// <summary>Stopped (Stop, or faded out): the state is rewound; a queued copy is dropped.</summary>
        void StopState(AnimationState s)
        {
            EndState(s);
            if (!s.m_isClone) s.time = 0f;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string m_name;
        /// <summary>
        /// Compares the exact string last given to Animator.Play, where Unity also accepts the
        /// layer-qualified form "Layer.Name".
        /// </summary>
        public bool IsName(string name) { return m_name == name; }
    }

    /// <summary>Holds its parameters and the state last played; no state machine runs.</summary>
    public class Animator : Behaviour
    {
        class Values { public Animator Owner; public readonly Dictionary<string, object> Params = new Dictionary<string, object>(); public string State; }
        Values m_values;

        Values V
        {
            get
            {
                if (m_values == null || m_values.Owner != (object)this)
                {
                    var v = new Values { Owner = this, State = m_values?.State };
                    if (m_values != null) foreach (var p in m_values.Params) v.Params[p.Key] = p.Value;
                    m_values = v;
                }
                return m_values;
            }
        }
        T Get<T>(string name) { return V.Params.TryGetValue(name, out object o) && o is T t ? t : default(T); }

        /// <summary>
        /// The trigger stays set, since no state machine runs to consume it as Unity's transitions
        /// do.
        /// </summary>
        public void SetTrigger(string name) { V.Params[name] = true; }
        public void SetBool(string name, bool value) { V.Params[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetFloat(string name, float value) { V.Params[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetInteger(string name, int value) { V.Params[name] = value; }
        public int GetInteger(string name) { return Get<int>(name); }
        /// <summary>
        /// Only the state name is kept: layer and normalizedTime are ignored and no state actually
        /// starts, unlike Unity.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { V.State = stateName; }
        /// <summary>
        /// layerIndex is ignored: every layer reports the state last given to Play, null before any
        /// Play, where Unity reports each layer's own state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_name = V.State }; }
    }
}
