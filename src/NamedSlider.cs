using UnityEngine;

/// <summary>
/// A tuning slider with a label beside it; the slider's onChange handlers write the value they
/// set into value_lbl.
/// </summary>
public class NamedSlider : MonoBehaviour
{
    public UILabel value_lbl;
}
