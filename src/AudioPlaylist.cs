/// <summary>
/// A music playlist of the config database: levels name it by id in their audio presets, the menus
/// by name.
/// </summary>
[System.Serializable]
public class AudioPlaylist
{
    public string id = string.Empty;
    public string name = string.Empty;
}
