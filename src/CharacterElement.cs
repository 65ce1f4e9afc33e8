/// <summary>
/// One part of a character's look (head, helmet, body, sword, ...), kept in its own asset bundle
/// named bundleName; name is the part's object name inside the bundle.
/// </summary>
[System.Serializable]
public class CharacterElement
{
    public string name = string.Empty;
    public string bundleName = string.Empty;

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
}
