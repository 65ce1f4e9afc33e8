using System.Collections.Generic;

/// <summary>
/// A named run of animation clips played one after another, with the crossfade between each clip
/// and the next, the fight window (startAt..finishAt, in set time) and the damage multiplyer.
/// animType and modeTag are plain numbers (modeTag 1 one-handed, 2 two-handed) so they can be
/// matched with the enums cast to int.
/// </summary>
[System.Serializable]
public class AnimationSet
{
    /// <summary>
    /// The weapon mode a set is made for.
    /// </summary>
    public static class ModeTag
    {
        public const int OneHanded = 1;
        public const int TwoHanded = 2;
    }

    /// <summary>
    /// The set kinds a fresh enemy takes into its own list of sets: types 5 and 6, the same two the
    /// enemies editor gives a new enemy and the fight plays from that list.
    /// </summary>
    public static class AnimType
    {
        public const int Taunt = 5;
        public const int Win = 6;
    }

    public string setName = string.Empty;
    public int animType;
    public int modeTag = ModeTag.OneHanded;

    /// <summary>
    /// Whether the set may start from the block stance, and from the idle stance.
    /// </summary>
    public bool isFromBlock;
    public bool isFromIdle;

    public List<string> animationNames = new List<string>();
    /// <summary>
    /// animationCrossfades[i] is the crossfade from clip i to clip i + 1, so it has one entry
    /// fewer than animationNames.
    /// </summary>
    public List<float> animationCrossfades = new List<float>();
    public float startAnimCrossfade;
    public float endAnimCrossfade;

    public float animSpeed = 1f;
    public float startAt;
    public float finishAt;
    public float multiplyer = 1f;
}
