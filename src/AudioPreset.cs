/// <summary>
/// Which playlist (AudioPlaylist.id) a level plays at one moment of the fight.
/// </summary>
[System.Serializable]
public class AudioPreset
{
    public LevelAudioEditor.AudioType type;
    public string playListID = string.Empty;
}
