using UnityEngine;

/// <summary>
/// The image effects of the menu camera; sits on the camera. Nothing is drawn here, so the blur
/// is the switch that panels turn on behind themselves.
/// </summary>
public class CameraEffects : MonoBehaviour
{
    public static CameraEffects Instance;

    private bool m_blurEnabled;

    public bool BlurEnabled
    {
        get
        {
            return m_blurEnabled;
        }
        set
        {
            m_blurEnabled = value;
        }
    }

    void Awake()
    {
        Instance = this;
    }
}
