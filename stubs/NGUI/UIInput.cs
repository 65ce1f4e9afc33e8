// Stand-in for NGUI's UIInput (the NGUI widget kit is not on these machines): a text field. Setting value
// shows it on the label and runs onChange with UIInput.current set; Submit() runs onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : UIWidgetContainer
{
    public static UIInput current;

    /// <summary>The label that shows the text; when unset, the first UILabel below this object.</summary>
    [System.NonSerialized] public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    [SerializeField] string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            value = value ?? "";
            if (mValue == value) return;
            mValue = value;
            UILabel l = FindLabel();
            if (l != null) l.text = mValue;
            Notify(onChange);
        }
    }

    public void Submit() { Notify(onSubmit); }

    UILabel FindLabel()
    {
        if (label == null) label = GetComponentInChildren<UILabel>(true);
        return label;
    }

    void Notify(List<EventDelegate> list)
    {
        UIInput before = current;
        current = this;
        try { EventDelegate.Execute(list); }
        finally { current = before; }
    }
}
