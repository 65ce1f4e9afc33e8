using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class designed for stocking gesture objects
/// </summary>
[System.Serializable]
public class GestureGroup
{
    public string groupName;
    /// <summary>
    /// gestures and gesturesNames are separate lists; nothing here keeps them the same length.
    /// </summary>
    public List<GestureMultitouch> gestures;
    public List<string> gesturesNames;

    public GestureGroup()
    {
        this.gestures = new List<GestureMultitouch>();
        this.gesturesNames = new List<string>();
    }
}
