using UnityEngine;

/// <summary>
/// A tournament row of the campaign map's list (MapLevelsPanel): the tournament it stands for, its
/// name, the share of it already passed, and the markers the panel switches from the profile's
/// progress (new, defeated, locked, still to win, last played, next, bonus). The row is chosen
/// through its UIToggle (its onChange calls OnToggleChange) and tells the map of clicks (OnClick).
/// </summary>
public class ML_FolderItem : MonoBehaviour
{
    public Tournament tournament;

    public UILabel levelName;

    /// <summary>The tournament's progress, 0 to 1.</summary>
    public UISlider progressSlider;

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
        MapLevelsPanel.runtime.ClickTournament(this);
    }

    /// <summary>
    /// The row's toggle has changed: switched on, the map shows this tournament.
    /// </summary>
    public void OnToggleChange()
    {
        if (GetComponent<UIToggle>().value)
        {
            MapLevelsPanel.runtime.ChooseTournament(tournament);
        }
    }
}
