using UnityEngine;

/// <summary>
/// A level row of the campaign map's list (MapLevelsPanel): the level it stands for, its name and
/// enemy, and the markers the panel switches from the profile's progress (new, defeated, locked,
/// still to win, last played, next, bonus level). The row is chosen through its UIToggle.
/// </summary>
public class ML_LevelItem : MonoBehaviour
{
    public Level level;

    public UILabel levelName;
    public UILabel enemyName;

    public GameObject isNew;
    public GameObject defeated;
    public GameObject locked;
    public GameObject winButton;
    public GameObject last;
    public GameObject next;
    public GameObject isBonus;

    /// <summary>
    /// NGUI's click on the row.
    /// </summary>
    void OnClick()
    {
        MapLevelsPanel.runtime.ClickLevel(this);
    }

    /// <summary>
    /// The row's toggle has changed: switched on, the map shows this level.
    /// </summary>
    public void OnToggleChange()
    {
        if (GetComponent<UIToggle>().value)
        {
            MapLevelsPanel.runtime.ChooseLevel(level);
        }
    }
}
