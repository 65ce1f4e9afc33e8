// Stand-in for NGUI's UIScrollView and UIDragScrollView (the NGUI widget kit is not on these machines):
// nothing is dragged headless; the scroll view keeps its content offset in its own local position.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public void MoveRelative(Vector3 relative) { transform.localPosition += relative; }
}

public class UIDragScrollView : MonoBehaviour
{
    /// <summary>The scroll view that drags on this object move; when unset, the nearest one above.</summary>
    [System.NonSerialized] public UIScrollView scrollView;

    void Start()
    {
        if (scrollView == null && transform.parent != null) scrollView = transform.parent.GetComponentInParent<UIScrollView>();
    }
}
