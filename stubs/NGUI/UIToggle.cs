// Stand-in for NGUI's UIToggle (the NGUI widget kit is not on these machines): an on/off widget. A click
// flips it; toggles sharing a non-zero group act as radio buttons; onChange runs with UIToggle.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    static readonly List<UIToggle> s_enabled = new List<UIToggle>();

    /// <summary>The toggle whose onChange is running. A change made while it is set does not notify.</summary>
    public static UIToggle current;

    public int group;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive = true;
    /// <summary>Set by Start. Instantiate copies fields, so a copy checks the mark is its own and starts
    /// afresh from startsActive, as a Unity copy does.</summary>
    StartMark mStart;
    sealed class StartMark { public UIToggle owner; }
    bool mStarted { get { return mStart != null && ReferenceEquals(mStart.owner, this); } }

    /// <summary>Before Start this sets startsActive. In a group, turning a toggle off is refused unless optionCanBeNone.</summary>
    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value || optionCanBeNone) Set(value);
        }
    }

    void OnEnable() { s_enabled.Add(this); }
    void OnDisable() { s_enabled.Remove(this); }

    void Start()
    {
        if (mStarted) return;
        mIsActive = !startsActive;
        mStart = new StartMark { owner = this };
        Set(startsActive);
    }

    void OnClick()
    {
        if (enabled) value = !value;
    }

    void Set(bool state)
    {
        if (!mStarted) { mIsActive = state; startsActive = state; return; }
        if (mIsActive == state) return;
        if (group != 0 && state)
            foreach (UIToggle other in s_enabled.ToArray())
                if (other != this && other != null && other.group == group) other.Set(false);
        mIsActive = state;
        if (current == null)
        {
            UIToggle before = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = before; }
        }
    }
}
