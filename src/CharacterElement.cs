using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One part of a character's look (head, helmet, body, sword, ...), kept in its own asset bundle
/// named bundleName; name is the part's object name inside the bundle.
/// </summary>
/// <remarks>
/// What a part reads from its bundle (the renderer object called name, and a StringHolder called
/// name + "_bonenames" that lists the bones its mesh is weighted to) is kept in one table shared
/// by all elements, by bundle and part name, so the catalogue's elements and the items' copies of
/// them load a part once. An open bundle is kept the same way, as a bundle can be open only once.
/// ClearElement and Clean let them go.
/// </remarks>
[System.Serializable]
public class CharacterElement
{
    public string name = string.Empty;
    public string bundleName = string.Empty;

    class LoadedBundle
    {
        public AssetBundle assetBundle;
        public bool isLoading;
    }

    class LoadedPart
    {
        public GameObject rendererObject;
        public string[] boneNames;
        public bool isLoading;
    }

    static Dictionary<string, LoadedBundle> s_bundles = new Dictionary<string, LoadedBundle>();
    static Dictionary<string, LoadedPart> s_parts = new Dictionary<string, LoadedPart>();

    string PartKey
    {
        get { return bundleName + "/" + name; }
    }

    /// <summary>
    /// A new element naming the same part, or null for a null source.
    /// </summary>
    public static CharacterElement Copy(CharacterElement element)
    {
        if (element == null)
        {
            return null;
        }
        CharacterElement copy = new CharacterElement();
        copy.name = element.name;
        copy.bundleName = element.bundleName;
        return copy;
    }

    /// <summary>
    /// Reads the part from its bundle (downloaded from CharacterGenerator.AssetbundleBaseURL unless
    /// open already), then takes one off the generator's loadingElements. A part already read, or
    /// being read by another loader, is waited for and not read again. With unloadBundle the bundle
    /// is closed once the part is read; otherwise it stays open until ClearElement or Clean. A
    /// bundle that cannot be had is logged and the part is left without assets (and is tried
    /// again on the next load).
    /// </summary>
    public IEnumerator LoadBundle(CharacterGenerator generator, bool unloadBundle)
    {
        string key = PartKey;
        LoadedPart part;
        if (s_parts.TryGetValue(key, out part))
        {
            while (part.isLoading)
            {
                yield return 0;
            }
        }
        else
        {
            part = new LoadedPart();
            part.isLoading = true;
            s_parts.Add(key, part);

            LoadedBundle bundle;
            if (s_bundles.TryGetValue(bundleName, out bundle))
            {
                while (bundle.isLoading)
                {
                    yield return 0;
                }
            }
            else
            {
                bundle = new LoadedBundle();
                bundle.isLoading = true;
                s_bundles.Add(bundleName, bundle);
                using (WWW www = new WWW(CharacterGenerator.AssetbundleBaseURL + bundleName))
                {
                    yield return www;
                    if (www.error != null)
                    {
                        Debug.LogError("Character element " + name + ": bundle " + bundleName + " not loaded: " + www.error);
                    }
                    else
                    {
                        bundle.assetBundle = www.assetBundle;
                    }
                }
                bundle.isLoading = false;
                if (bundle.assetBundle == null && s_bundles.ContainsKey(bundleName) && s_bundles[bundleName] == bundle)
                {
                    s_bundles.Remove(bundleName);
                }
            }

            if (bundle.assetBundle != null)
            {
                AssetBundleRequest request = bundle.assetBundle.LoadAssetAsync(name, typeof(GameObject));
                yield return request;
                part.rendererObject = request.asset as GameObject;

                request = bundle.assetBundle.LoadAssetAsync(name + "_bonenames", typeof(StringHolder));
                yield return request;
                StringHolder boneNames = request.asset as StringHolder;
                if (boneNames != null)
                {
                    part.boneNames = boneNames.content;
                }

                if (unloadBundle)
                {
                    bundle.assetBundle.Unload(false);
                    bundle.assetBundle = null;
                    s_bundles.Remove(bundleName);
                }
            }
            else if (s_parts.ContainsKey(key) && s_parts[key] == part)
            {
                s_parts.Remove(key);
            }
            part.isLoading = false;
        }

        generator.loadingElements--;
    }

    /// <summary>
    /// A new copy of the part's renderer object, to be taken apart by the generator. A part with
    /// no renderer object read (not loaded, or its bundle unreadable) gives a blank object of the
    /// part's name holding an empty SkinnedMeshRenderer, so the character still builds.
    /// </summary>
    public SkinnedMeshRenderer GetSkinnedMeshRenderer()
    {
        LoadedPart part;
        if (s_parts.TryGetValue(PartKey, out part) && part.rendererObject != null)
        {
            GameObject copy = Object.Instantiate(part.rendererObject);
            copy.name = name;
            return copy.GetComponent<SkinnedMeshRenderer>();
        }
        GameObject blank = new GameObject(name);
        return blank.AddComponent<SkinnedMeshRenderer>();
    }

    /// <summary>
    /// The bones the part's mesh is weighted to, in its bone-index order; none when the part has
    /// no bone list read.
    /// </summary>
    public string[] GetBoneNames()
    {
        LoadedPart part;
        if (s_parts.TryGetValue(PartKey, out part) && part.boneNames != null)
        {
            return part.boneNames;
        }
        return new string[0];
    }

    /// <summary>
    /// Lets go of what was read for this part and closes its bundle if open (objects already made
    /// from it stay). The next load reads the part again.
    /// </summary>
    public void ClearElement()
    {
        s_parts.Remove(PartKey);
        LoadedBundle bundle;
        if (s_bundles.TryGetValue(bundleName, out bundle) && !bundle.isLoading)
        {
            if (bundle.assetBundle != null)
            {
                bundle.assetBundle.Unload(false);
            }
            s_bundles.Remove(bundleName);
        }
    }

    /// <summary>
    /// ClearElement for every part: all open bundles are closed and everything read is let go.
    /// </summary>
    public static void Clean()
    {
        foreach (LoadedBundle bundle in s_bundles.Values)
        {
            if (bundle.assetBundle != null)
            {
                bundle.assetBundle.Unload(false);
            }
        }
        s_bundles.Clear();
        s_parts.Clear();
    }
}
