// Stand-in for NGUI's UIProgressBar and UISlider (the NGUI widget kit is not on these machines): a 0..1
// value; a change runs onChange with UIProgressBar.current set (not while another bar's change is running).
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    public delegate void OnDragFinished();

    public static UIProgressBar current;

    /// <summary>Called when a drag of the thumb ends (UICamera.Drag headless).</summary>
    public OnDragFinished onDragFinished;

    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] protected float mValue = 1f;

    /// <summary>Clamped to 0..1.</summary>
    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            mValue = v;
            if (current == null)
            {
                current = this;
                try { EventDelegate.Execute(onChange); }
                finally { current = null; }
            }
        }
    }
}

public class UISlider : UIProgressBar
{
}
