using UnityEngine;

/// <summary>
/// The editor main panel's list of profiles: one row, with the name, for each of
/// GlobalDataKeeper's players, in their order.
/// </summary>
public class MainPanelProfilesList : MonoBehaviour
{
    public static MainPanelProfilesList runtime;

    public Transform profilesGrid;
    public Transform profilePrefab;

    void Awake()
    {
        runtime = this;
    }

    /// <summary>
    /// Rebuilds the rows from the players.
    /// </summary>
    public void FillProfiles()
    {
        for (int i = profilesGrid.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(profilesGrid.GetChild(i).gameObject);
        }
        for (int i = 0; i < GlobalDataKeeper.runtime.players.Count; i++)
        {
            Transform row = Instantiate(profilePrefab) as Transform;
            row.parent = profilesGrid;
            row.localScale = Vector3.one;
            row.localPosition = Vector3.zero;
            row.name = i.ToString();
        }
        RefreshView();
    }

    /// <summary>
    /// Writes the players' current names on the rows; rebuilds them when the number of
    /// players changed.
    /// </summary>
    public void RefreshView()
    {
        if (profilesGrid.childCount != GlobalDataKeeper.runtime.players.Count)
        {
            FillProfiles();
            return;
        }
        for (int i = 0; i < profilesGrid.childCount; i++)
        {
            profilesGrid.GetChild(i).GetComponent<ListItem>().lbl.text = GlobalDataKeeper.runtime.players[i].playerName;
        }
        ListUtility.Reposition(profilesGrid);
    }
}
