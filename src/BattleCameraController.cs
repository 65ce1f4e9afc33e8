using UnityEngine;

/// <summary>
/// The battle camera; sits on the camera. Instance is null when the scene has none.
/// </summary>
public class BattleCameraController : MonoBehaviour
{
    public static BattleCameraController Instance;

    private Vector3 m_startLocalPosition;
    private Quaternion m_startLocalRotation;

    void Awake()
    {
        Instance = this;
        m_startLocalPosition = transform.localPosition;
        m_startLocalRotation = transform.localRotation;
    }

    /// <summary>
    /// Puts the camera back at once where it stood when the battle scene woke.
    /// </summary>
    public void ForceResetCameraTransform()
    {
        transform.localPosition = m_startLocalPosition;
        transform.localRotation = m_startLocalRotation;
    }
}
