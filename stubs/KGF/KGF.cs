// Stand-in for the KGF kit types the game names (the KGF kit is not on these machines): KGFUtility helpers, KGFMessageList, KGFOrbitCam and KGFOrbitCamSettings. The KGFI* interfaces and KGF enums live in src/.
using System.Collections.Generic;
using UnityEngine;

public static class KGFUtility
{
    public static void SetLayerRecursively(GameObject theGameObject, int theLayer)
    {
        theGameObject.layer = theLayer;
        foreach (Transform child in theGameObject.transform) SetLayerRecursively(child.gameObject, theLayer);
    }

    public static bool ContainsItem<T>(IEnumerable<T> theList, T theItem)
    {
        if (theList == null) return false;
        foreach (T item in theList) if (EqualityComparer<T>.Default.Equals(item, theItem)) return true;
        return false;
    }
}

/// <summary>Findings returned by KGFIValidator.Validate.</summary>
public class KGFMessageList
{
}

/// <summary>The orbit camera; it holds the settings applied to it last.</summary>
public class KGFOrbitCam : MonoBehaviour
{
    public KGFOrbitCamSettings itsCurrentSettings { get; internal set; }
}

/// <summary>A settings preset; Apply hands it to its orbit camera (or the scene's first one).</summary>
public class KGFOrbitCamSettings : MonoBehaviour
{
    public KGFOrbitCam itsOrbitCam { get; set; }

    public void Apply()
    {
        KGFOrbitCam cam = itsOrbitCam != null ? itsOrbitCam : FindObjectOfType<KGFOrbitCam>();
        if (cam != null) cam.itsCurrentSettings = this;
    }
}
