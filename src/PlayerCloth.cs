/// <summary>
/// The body parts a cloth item dresses the character in. Chain and cloak are shown only when
/// isChain and isCloak are set.
/// </summary>
[System.Serializable]
public class PlayerCloth
{
    public CharacterElement head;
    public CharacterElement body;
    public CharacterElement boots;
    public CharacterElement gloves;
    public CharacterElement chain;
    public CharacterElement cloak;

    public bool isChain;
    public bool isCloak;

    /// <summary>
    /// Two cloths are equal when they dress the same parts (compared by bundle) with the same chain
    /// and cloak switches. Two nulls are equal, a null and a cloth are not.
    /// </summary>
    public static bool IsEqual(PlayerCloth a, PlayerCloth b)
    {
        if (a == null || b == null)
        {
            return a == b;
        }
        return SameElement(a.head, b.head)
            && SameElement(a.body, b.body)
            && SameElement(a.boots, b.boots)
            && SameElement(a.gloves, b.gloves)
            && SameElement(a.chain, b.chain)
            && SameElement(a.cloak, b.cloak)
            && a.isChain == b.isChain
            && a.isCloak == b.isCloak;
    }

    static bool SameElement(CharacterElement a, CharacterElement b)
    {
        if (a == null || b == null)
        {
            return a == b;
        }
        return a.bundleName == b.bundleName;
    }
}
