// Stand-in for NGUI's UICamera (the NGUI widget kit is not on these machines): the event source. Headless,
// Host delivers a click with UICamera.Click(go), which sends "OnClick" to the object as NGUI does, with
// currentTouch describing the touch meanwhile; UICamera.Press(go, isPressed) sends "OnPress" the same
// way, and UICamera.Drag(bar, value) moves a slider.
using System.Reflection;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        /// <summary>The object the touch is over.</summary>
        public GameObject current;
        public GameObject pressed;
    }

    /// <summary>The touch being processed; null outside event delivery.</summary>
    public static MouseOrTouch currentTouch;

    /// <summary>Clicks the object: every script on it gets OnClick (UIButton, UIToggle, UIButtonMessage,
    /// UIForwardEvents, UIPlayAnimation and the game's own). An inactive object, or one whose UIButton
    /// is disabled, takes no click. A script's exception is logged, as Unity does.</summary>
    public static void Click(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return;
        foreach (UIButton b in go.GetComponents<UIButton>()) if (!b.acceptsTouch) return;
        MouseOrTouch before = currentTouch;
        currentTouch = new MouseOrTouch { current = go, pressed = go };
        try { go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        finally { currentTouch = before; }
    }

    /// <summary>A touch goes down on the object (isPressed) or is lifted: its scripts get OnPress, as
    /// NGUI sends it, with currentTouch describing the touch meanwhile.</summary>
    public static void Press(GameObject go, bool isPressed)
    {
        if (go == null || !go.activeInHierarchy) return;
        MouseOrTouch before = currentTouch;
        currentTouch = new MouseOrTouch { current = go, pressed = go };
        try { go.SendMessage("OnPress", isPressed, SendMessageOptions.DontRequireReceiver); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        finally { currentTouch = before; }
    }

    /// <summary>Drags a slider or bar to the value as a touch would: currentTouch is set while its
    /// onChange runs, and onDragFinished is called at the end.</summary>
    public static void Drag(UIProgressBar bar, float value)
    {
        if (bar == null || !bar.gameObject.activeInHierarchy) return;
        MouseOrTouch before = currentTouch;
        currentTouch = new MouseOrTouch { current = bar.gameObject, pressed = bar.gameObject };
        try
        {
            bar.value = value;
            if (bar.onDragFinished != null) bar.onDragFinished();
        }
        catch (System.Exception e) { Debug.LogException(e); }
        finally { currentTouch = before; }
    }
}
