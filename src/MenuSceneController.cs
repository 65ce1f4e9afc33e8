using UnityEngine;

/// <summary>
/// The menu scene's own objects: the fighters shown in the menu (moved to the active camera point
/// when no level controller is loaded) and the arena fence, put back new for each fight.
/// </summary>
public class MenuSceneController : MonoBehaviour
{
    public static MenuSceneController runtime;

    public GameObject fightersPrefab;

    /// <summary>The fence standing in the arena, and the object a new one is copied from.</summary>
    public GameObject fence;
    public GameObject fencePrefab;

    void Awake()
    {
        runtime = this;
    }

    /// <summary>
    /// Replaces the fence with a fresh copy in the same place, so a fence broken in the last fight
    /// stands whole again.
    /// </summary>
    public void RespawnFence()
    {
        Transform place = fence.transform;
        GameObject newFence = (GameObject)Instantiate(fencePrefab, place.position, place.rotation);
        newFence.transform.parent = place.parent;
        newFence.name = fence.name;
        Destroy(fence);
        fence = newFence;
    }
}
