using UnityEngine;

/// <summary>
/// Button that reports its press and its release separately (NGUI sends OnPress to the object the
/// touch went down on). GestureButton and GestureInterface wire pressFunction and releaseFunction.
/// </summary>
public class NGUI_Image_Button_New : MonoBehaviour
{
    public delegate void ButtonFunction(NGUI_Image_Button_New button);

    /// <summary>
    /// Called when a touch goes down on the button.
    /// </summary>
    public ButtonFunction pressFunction;

    /// <summary>
    /// Called when that touch is lifted.
    /// </summary>
    public ButtonFunction releaseFunction;

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            if (pressFunction != null)
                pressFunction(this);
        }
        else
        {
            if (releaseFunction != null)
                releaseFunction(this);
        }
    }
}
