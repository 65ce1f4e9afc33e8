// Stand-in for NGUI's EventDelegate (the NGUI widget kit is not on these machines): a callback kept in a
// widget's event list, either a code delegate or a (target script, method name) pair called by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    [NonSerialized] Callback mCallback;
    public bool oneShot;

    public EventDelegate() { }
    public EventDelegate(Callback call) { Set(call); }
    public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

    public MonoBehaviour target { get { return mTarget; } set { mTarget = value; mCallback = null; } }
    public string methodName { get { return mMethodName; } set { mMethodName = value; mCallback = null; } }

    /// <summary>False when the target script is gone or nothing is set.</summary>
    public bool isValid
    {
        get
        {
            if (mCallback != null) return !(mCallback.Target is UnityEngine.Object o) || o != null;
            return mTarget != null && !string.IsNullOrEmpty(mMethodName);
        }
    }

    void Set(Callback call)
    {
        mCallback = call;
        mTarget = call == null ? null : call.Target as MonoBehaviour;
        mMethodName = call == null ? null : call.Method.Name;
    }
    void Set(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; mCallback = null; }

    public bool Execute()
    {
        if (!isValid) return false;
        if (mCallback == null)
        {
            MethodInfo m = null;
            // Walks up the base types looking only for instance methods that take no arguments;
            // NGUI's EventDelegate can also call methods whose parameters are set in the
            // inspector, which this stub never finds.
            for (Type t = mTarget.GetType(); m == null && t != null; t = t.BaseType)
                m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m == null) { Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType()); return false; }
            mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, m);
        }
        mCallback();
        return true;
    }

    public bool Equals(Callback call)
    {
        if (call == null) return false;
        if (mCallback != null) return mCallback == call;
        return ReferenceEquals(mTarget, call.Target) && mMethodName == call.Method.Name;
    }
    bool SameAs(EventDelegate other)
    {
        if (other.mCallback != null) return Equals(other.mCallback);
        return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
    }

    /// <summary>Runs every valid entry in order; one-shot entries are removed after they run. Handlers may change the list.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count;)
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                del.Execute();
                if (i >= list.Count) break;
                if (list[i] != del) continue;
                if (del.oneShot) { list.RemoveAt(i); continue; }
            }
            i++;
        }
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list != null) foreach (EventDelegate d in list) if (d != null && d.isValid) return true;
        return false;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        list.Clear();
        var del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    /// <summary>Appends the callback unless the list already holds it.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null) return null;
        foreach (EventDelegate d in list) if (d != null && d.Equals(callback)) return d;
        var del = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(del);
        return del;
    }
    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null || ev == null) return;
        foreach (EventDelegate d in list) if (d != null && d.SameAs(ev)) return;
        list.Add(ev);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; i++)
            if (list[i] != null && list[i].Equals(callback)) { list.RemoveAt(i); return true; }
        return false;
    }
}
