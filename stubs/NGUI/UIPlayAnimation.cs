// Stand-in for NGUI's UIPlayAnimation (the NGUI widget kit is not on these machines): on its trigger
// (a click, or the sibling UIToggle changing) it plays clipName on the target Animation and runs
// onFinished once the clip has stopped playing. Backward (a toggle turned off) plays it in reverse.
using System.Collections.Generic;
using UnityEngine;

public class UIPlayAnimation : MonoBehaviour
{
    public enum Trigger { OnClick, OnActivate, OnActivateTrue, OnActivateFalse }

    public Animation target;
    public string clipName;
    public Trigger trigger = Trigger.OnClick;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public AnimationOrTween.DisableCondition disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
    bool mForward;

    bool mWaiting;

    /// <summary>Listens from Awake, so a toggle whose Start announces its first value is heard.</summary>
    void Awake()
    {
        if (trigger == Trigger.OnClick) return;
        UIToggle toggle = GetComponent<UIToggle>();
        if (toggle != null) EventDelegate.Add(toggle.onChange, OnToggle);
    }

    void OnClick() { if (enabled && trigger == Trigger.OnClick) Play(true); }

    void OnToggle()
    {
        if (!enabled || UIToggle.current == null) return;
        bool on = UIToggle.current.value;
        if (trigger == Trigger.OnActivate) Play(on);
        else if (trigger == Trigger.OnActivateTrue && on) Play(true);
        else if (trigger == Trigger.OnActivateFalse && !on) Play(false);
    }

    public void Play(bool forward)
    {
        if (target == null || !target.gameObject.activeInHierarchy) return;
        AnimationState state = target[clipName];
        state.speed = forward ? Mathf.Abs(state.speed) : -Mathf.Abs(state.speed);
        target.Play(clipName);
        mForward = forward;
        mWaiting = true;
    }

    void Update()
    {
        if (!mWaiting || (target != null && target.IsPlaying(clipName))) return;
        mWaiting = false;
        // Disables the target after the direction that the condition names (its sign: 1 forward, -1 reverse).
        if ((int)disableWhenFinished == (mForward ? 1 : -1) && target != null) target.gameObject.SetActive(false);
        EventDelegate.Execute(onFinished);
    }
}
