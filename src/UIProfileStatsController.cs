using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The profile stats panel at the top of the menus: the player's goods and the buttons that lead
/// from them (shop, free coins and the like).
/// </summary>
public class UIProfileStatsController : MonoBehaviour
{
    public static UIProfileStatsController runtime;

    [SerializeField]
    private Button[] m_panelButtons;

    void Awake()
    {
        runtime = this;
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
