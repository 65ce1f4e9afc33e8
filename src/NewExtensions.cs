using UnityEngine;

public static class NewExtensions
{
    /// <summary>
    /// Sets the object first and then every descendant, so children's own active flags end up
    /// matching isActive.
    /// </summary>
    public static void SetActive_Recursively(this GameObject go, bool isActive)
    {
        go.SetActive(isActive);
        foreach (Transform child in go.transform)
        {
            child.gameObject.SetActive_Recursively(isActive);
        }
    }

    /// <summary>
    /// Builds the full hierarchy path, e.g. root "A" with child "B" gives "/A/B".
    /// </summary>
    public static string GetPath(this Transform transform)
    {
        if (transform.parent != null)
            return transform.parent.GetPath() + "/" + transform.name;
        else
            return "/" + transform.name;
    }

    public static string GetPath(this GameObject go)
    {
        return go.transform.GetPath();
    }
}
