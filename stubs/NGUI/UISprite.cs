// Stand-in for NGUI's UIBasicSprite, UISprite, UIAtlas and UISpriteData (the NGUI widget kit is not on
// these machines): a sprite widget names a sprite of its atlas; the atlas is a list of named sprites.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    [SerializeField] string mSpriteName = "";

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }
}

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    /// <summary>The sprite of that name, or null when the atlas has none.</summary>
    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (UISpriteData s in spriteList) if (s != null && s.name == name) return s;
        return null;
    }
}

[Serializable]
public class UISpriteData
{
    public string name = "Sprite";
    public int x, y, width, height;
}
