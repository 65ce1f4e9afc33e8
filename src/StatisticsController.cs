using System.Collections.Generic;

/// <summary>
/// Remembers the names of the PvP opponents the player has met, across restarts.
/// </summary>
public class StatisticsController : SingletonGameObject<StatisticsController>
{
    private List<string> m_pvpOpponentNames;

    public IEnumerable<string> PvPOpponentNames
    {
        get { return m_pvpOpponentNames; }
    }

    protected override void Init()
    {
        base.Init();
        if (!SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("statistics_PvPOpponentNames", out m_pvpOpponentNames))
        {
            m_pvpOpponentNames = new List<string>();
        }
    }

    /// <summary>
    /// A name already met is kept once.
    /// </summary>
    public void SavePvPOpponentName(string name)
    {
        if (m_pvpOpponentNames.Contains(name))
        {
            return;
        }
        m_pvpOpponentNames.Add(name);
        SingletonGameObject<PersistentDataManager>.Instance.SetValue("statistics_PvPOpponentNames", m_pvpOpponentNames);
    }
}
