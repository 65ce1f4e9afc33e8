using UnityEngine;

/// <summary>
/// A place in a level where the fighters stand, with the camera object that shows it.
/// CamerasController switches between points by name.
/// </summary>
public class SpawnPoint : MonoBehaviour
{
    public GameObject cam;

    public Camera curCamera
    {
        get { return cam.GetComponent<Camera>(); }
    }
}
