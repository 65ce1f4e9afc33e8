// Stand-in for NGUI's UIForwardEvents (the NGUI widget kit is not on these machines): passes the clicks
// this object gets on to the target object.
using UnityEngine;

public class UIForwardEvents : MonoBehaviour
{
    [System.NonSerialized] public GameObject target;
    public bool onClick = true;

    void OnClick()
    {
        if (onClick && target != null) target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }
}
