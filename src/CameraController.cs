using UnityEngine;

/// <summary>
/// The scene camera's controller; sits on the camera. IsEnabled switches the controller off, as
/// the multiplayer battle does.
/// </summary>
public class CameraController : MonoBehaviour
{
    public static CameraController runtime;

    public Transform CameraTransform
    {
        get
        {
            return transform;
        }
    }

    public bool IsEnabled
    {
        get
        {
            return enabled;
        }
        set
        {
            enabled = value;
        }
    }

    void Awake()
    {
        runtime = this;
    }
}
