using UnityEngine;

/// <summary>
/// Base of the scene components that do a service's work; SceneInitilizer finds each one in the
/// scene and hands it to its service.
/// </summary>
public abstract class IWManager<T> : MonoBehaviour where T : IWManager<T>
{
}
