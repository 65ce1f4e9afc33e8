using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The profile stats panel at the top of the menus: the player's name and goods and the buttons
/// that lead from them (shop, free coins and the like).
/// </summary>
public class UIProfileStatsController : MonoBehaviour
{
    public static UIProfileStatsController runtime;

    [SerializeField]
    private Button[] m_panelButtons;
    [SerializeField]
    private Text m_nameLabel;
    [SerializeField]
    private Text m_silverLabel;
    [SerializeField]
    private Text m_goldLabel;
    [SerializeField]
    private Text m_medalsLabel;

    void Awake()
    {
        runtime = this;
    }

    void OnEnable()
    {
        UpdateStats();
    }

    /// <summary>
    /// Shows the selected profile's name (without its generated suffix), silver, gold and medals
    /// as they are now.
    /// </summary>
    public void UpdateStats()
    {
        BaseProfile profile = GlobalDataKeeper.runtime.selectedProfile;

        m_nameLabel.text = GlobalDataKeeper.GetUsernameWithoutSuffix(profile.playerName);
        m_silverLabel.text = profile.silverCount.ToString();
        m_goldLabel.text = profile.goldCount.ToString();
        m_medalsLabel.text = profile.medalsCount.ToString();
    }

    /// <summary>
    /// Locked buttons stay on screen but take no clicks, so the player cannot leave a screen that
    /// must not be left, such as a duel search.
    /// </summary>
    public void SetAllPanelButtonsLocked(bool locked)
    {
        foreach (Button button in m_panelButtons)
        {
            button.interactable = !locked;
        }
    }
}
