using UnityEngine;

/// <summary>
/// One row of the fight test's level list: the level it stands for and its labels, written by
/// SelectCharacters.
/// </summary>
public class FT_LevelItem : MonoBehaviour
{
    public Level level;
    public UILabel levelName;
    public UILabel tournamentName;
}
