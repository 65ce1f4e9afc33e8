/*
 * GameObject and Transform helpers: recursive activation, a slash-separated hierarchy path, and
 * weighted random key selection.
 */
using System.Collections.Generic;
using UnityEngine;

public static class NewExtensions
{
    public static void SetActive_Recursively(this GameObject go, bool isActive)
    {
        go.SetActive(isActive);
        foreach (Transform child in go.transform)
        {
            child.gameObject.SetActive_Recursively(isActive);
        }
    }

    public static string GetPath(this Transform transform)
    {
        // Recurses up to the root; a child "B" under root "A" gives "/A/B".
        if (transform.parent != null)
            return transform.parent.GetPath() + "/" + transform.name;
        else
            return "/" + transform.name;
    }

    public static string GetPath(this GameObject go)
    {
        return go.transform.GetPath();
    }

    /// <summary>
    /// Picks a key at random, each with a chance proportional to its weight.
    /// </summary>
    public static T GetRandomElementWeighted<T>(this Dictionary<T, int> weightedElements)
    {
        int total = 0;
        foreach (int weight in weightedElements.Values)
            total += weight;

        // Integer Range excludes total. Weights {a:1, b:3}: total 4, roll 0 picks a, roll 2
        // becomes 1 after a and picks b. Empty or all-zero weights return default(T).
        int roll = Random.Range(0, total);
        foreach (KeyValuePair<T, int> element in weightedElements)
        {
            if (roll < element.Value)
                return element.Key;
            roll -= element.Value;
        }
        return default(T);
    }
}
