// Stand-in for Marmoset Skyshop's mset.SkyAnchor, mset.Sky and mset.SkyManager (Skyshop is not on these machines): state only, no image-based lighting.
using UnityEngine;

namespace mset
{
    /// <summary>Marks the point a renderer samples its sky from.</summary>
    public class SkyAnchor : MonoBehaviour
    {
    }

    /// <summary>A sky (lighting environment) placed in the scene.</summary>
    public class Sky : MonoBehaviour
    {
    }

    /// <summary>The scene's sky manager; Get finds it, or adds one to a new GameObject.</summary>
    public class SkyManager : MonoBehaviour
    {
        public Sky GlobalSky { get; set; }

        public static SkyManager Get()
        {
            SkyManager m = FindObjectOfType<SkyManager>();
            return m != null ? m : new GameObject("Sky Manager").AddComponent<SkyManager>();
        }

        /// <summary>Would bind GlobalSky to the scene's renderers; there is no lighting to change here.</summary>
        public void GameApplySkies(bool forceApply)
        {
        }
    }
}
