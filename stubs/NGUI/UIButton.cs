// Stand-in for NGUI's UIButton (the NGUI widget kit is not on these machines): a click runs onClick with
// UIButton.current set. isEnabled off stands for NGUI's disabled collider: UICamera delivers no click then.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIWidgetContainer
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    [SerializeField] bool mColliderEnabled = true;

    public bool isEnabled
    {
        get { return enabled && mColliderEnabled; }
        set { mColliderEnabled = value; }
    }

    /// <summary>False when the button's object takes no clicks.</summary>
    internal bool acceptsTouch { get { return mColliderEnabled; } }

    void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}
