using UnityEngine;

/// <summary>
/// Drives a bar that shows a share from 0 to 1: a fighter's life or energy, or a rating on the map,
/// where the stronger side fills its bar.
/// </summary>
public class LifeBarHelper : MonoBehaviour
{
    public UIProgressBar bar;

    public float Value
    {
        get
        {
            return bar.value;
        }
        set
        {
            bar.value = value;
        }
    }
}
