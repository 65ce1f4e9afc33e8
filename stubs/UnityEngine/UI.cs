// Stand-in for Unity's uGUI (UnityEngine.UI, UnityEngine.EventSystems) and UnityEngine.Events (the
// Unity engine is not on these machines). Nothing is drawn; Host clicks a Button by invoking its
// onClick, and setting a Slider, Toggle or InputField value raises onValueChanged as Unity does.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        /// <summary>The component the event belongs to; an Instantiate copy gets its own event on first use.</summary>
        internal object m_owner;

        internal static E Own<E>(ref E ev, object owner) where E : UnityEventBase, new()
        {
            if (ev == null) ev = new E();
            else if (ev.m_owner != null && ev.m_owner != owner)
            {
                var copy = new E();
                // Every listener is copied, including those added with AddListener, whereas Unity
                // carries only persistent (Inspector-set) listeners into an Instantiate copy.
                copy.CopyListeners(ev);
                ev = copy;
            }
            ev.m_owner = owner;
            return ev;
        }
        internal abstract void CopyListeners(UnityEventBase from);
        internal abstract void Retarget(Dictionary<Object, Object> map);
        public abstract void RemoveAllListeners();

        /// <summary>For Instantiate: a copy whose listeners on objects of the copied tree call the copies, as Unity's persistent listeners do.</summary>
        internal UnityEventBase CopyFor(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            copy.CopyListeners(this);
            copy.Retarget(map);
            return copy;
        }
        internal static void Retarget<D>(List<D> calls, Dictionary<Object, Object> map) where D : Delegate
        {
            for (int i = 0; i < calls.Count; i++)
                if (calls[i].Target is Object o && map.TryGetValue(o, out Object copy))
                    calls[i] = (D)Delegate.CreateDelegate(typeof(D), copy, calls[i].Method);
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> m_calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { m_calls.Add(call); }
        public void RemoveListener(UnityAction call) { m_calls.Remove(call); }
        public override void RemoveAllListeners() { m_calls.Clear(); }
        public void Invoke() { foreach (UnityAction call in m_calls.ToArray()) call(); }
        internal override void CopyListeners(UnityEventBase from) { m_calls.AddRange(((UnityEvent)from).m_calls); }
        internal override void Retarget(Dictionary<Object, Object> map) { Retarget(m_calls, map); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { m_calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { m_calls.Remove(call); }
        public override void RemoveAllListeners() { m_calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in m_calls.ToArray()) call(arg0); }
        internal override void CopyListeners(UnityEventBase from) { m_calls.AddRange(((UnityEvent<T0>)from).m_calls); }
        internal override void Retarget(Dictionary<Object, Object> map) { Retarget(m_calls, map); }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : EventSystems.UIBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Selectable : EventSystems.UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        ButtonClickedEvent m_OnClick;
        public ButtonClickedEvent onClick { get { return UnityEventBase.Own(ref m_OnClick, this); } set { m_OnClick = value; } }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        SliderEvent m_OnValueChanged;
        float m_value;
        /// <summary>
        /// Plain fields in this stub, so changing minValue or maxValue does not clamp the current
        /// value again as Unity's properties do; there is also no wholeNumbers rounding.
        /// </summary>
        public float minValue = 0f, maxValue = 1f;
        public SliderEvent onValueChanged { get { return UnityEventBase.Own(ref m_OnValueChanged, this); } set { m_OnValueChanged = value; } }
        public float value
        {
            get { return m_value; }
            set
            {
                float v = Mathf.Clamp(value, Mathf.Min(minValue, maxValue), Mathf.Max(minValue, maxValue));
                if (v == m_value) return;
                m_value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        ToggleEvent m_OnValueChanged;
        bool m_isOn;
        public ToggleEvent onValueChanged { get { return UnityEventBase.Own(ref m_OnValueChanged, this); } set { m_OnValueChanged = value; } }
        public bool isOn
        {
            get { return m_isOn; }
            set { if (m_isOn == value) return; m_isOn = value; onValueChanged.Invoke(value); }
        }
    }

    /// <summary>Host types text by setting text, and ends the edit by invoking onEndEdit.</summary>
    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }
        OnChangeEvent m_OnValueChanged;
        SubmitEvent m_OnEndEdit;
        string m_text = "";
        public OnChangeEvent onValueChanged { get { return UnityEventBase.Own(ref m_OnValueChanged, this); } set { m_OnValueChanged = value; } }
        public SubmitEvent onEndEdit { get { return UnityEventBase.Own(ref m_OnEndEdit, this); } set { m_OnEndEdit = value; } }
        public string text
        {
            get { return m_text; }
            set { value = value ?? ""; if (m_text == value) return; m_text = value; onValueChanged.Invoke(value); }
        }
    }
}
