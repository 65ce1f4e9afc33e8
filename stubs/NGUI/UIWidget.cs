// Stand-in for NGUI's UIRect, UIWidget and UIWidgetContainer (the NGUI widget kit is not on these
// machines): the drawn-element bases, holding their size as plain state.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
}

public class UIWidget : UIRect
{
    public int width = 100;
    public int height = 100;
}

public abstract class UIWidgetContainer : MonoBehaviour
{
}
