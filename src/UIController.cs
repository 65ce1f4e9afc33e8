using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The main menu's UI hub: switches the menu panels, keeps the back button (the profile stats
/// panel's back button and the device back key, KeyCode.Escape), the small loading indicator and
/// the first start's sign-in window.
/// </summary>
public class UIController : MonoBehaviour
{
    public static UIController runtime;

    [SerializeField]
    private UIPanelBase[] m_panels;
    [SerializeField]
    private GameObject m_profileStatsPanelBackButton;
    [SerializeField]
    private GameObject m_smallLoading;
    [SerializeField]
    private Transform m_mainMenuHeroPosition;

    /// <summary>
    /// The last one added answers the next back press.
    /// </summary>
    private readonly List<Action> m_backButtonCallbacks = new List<Action>();

    /// <summary>
    /// Where the player's hero stands in the main menu.
    /// </summary>
    public Transform MainMenuHeroPosition
    {
        get
        {
            return m_mainMenuHeroPosition;
        }
    }

    void Awake()
    {
        runtime = this;
    }

    /// <summary>
    /// The sign-in window is the first start's gate: it is shown once the data is in, until the
    /// profile has been through it (LoginScreenShownAtLeastOnce). A player signed in before logs in
    /// with the menu's start.
    /// </summary>
    void Start()
    {
        if (!GlobalDataKeeper.runtime.selectedProfile.LoginScreenShownAtLeastOnce)
        {
            UIAuthorizationWindow window = (UIAuthorizationWindow)GetPanel(UIPanelType.Authorization);
            window.EventRegistrationSuccessful += OnRegistrationSuccessful;
            window.Show();
        }
        else if (GlobalDataKeeper.runtime.selectedProfile.IsRegistered)
        {
            StartCoroutine(OnUserLoggedIn());
        }

        // The menu shows the starter kit's offer once the player has won a challenge, until it ends.
        UIStarterKitSpecialOffer.ShowOfferIfNecessesary();
    }

    /// <summary>
    /// The player has signed in under a name: the stats panel shows it, and the player logs in.
    /// </summary>
    private void OnRegistrationSuccessful()
    {
        UIProfileStatsController.runtime.UpdateStats();
        StartCoroutine(OnUserLoggedIn());
    }

    /// <summary>
    /// Once the session has the player's user, the day's first login gives the daily prize and is
    /// saved, so a later login that day gives nothing.
    /// </summary>
    private IEnumerator OnUserLoggedIn()
    {
        IUserSessionManager session = null;
        while (session == null || session.CurrentUserProfile == null)
        {
            yield return null;
            session = IWService<UserSessionService, IUserSessionManager>.Instance.Manager;
        }
        session.HasUserLoggedInToday(loggedInToday =>
        {
            if (loggedInToday)
            {
                return;
            }
            SingletonGameObject<DailyPrizesController>.Instance.GetDailyPrize();
            session.SaveUserLoginEvent(null, error => Debug.LogError("Failed to save the login. Reason: " + error));
        }, error => Debug.LogError("Failed to read the last login. Reason: " + error));
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBackButtonClick();
        }
    }

    /// <summary>
    /// The back button's click, and the back key. Works only while the back button is shown, so a
    /// screen that hides it cannot be left. Takes the last callback added off the list and runs it.
    /// </summary>
    public void OnBackButtonClick()
    {
        if (!m_profileStatsPanelBackButton.activeSelf || m_backButtonCallbacks.Count == 0)
        {
            return;
        }

        Action callback = m_backButtonCallbacks[m_backButtonCallbacks.Count - 1];
        m_backButtonCallbacks.RemoveAt(m_backButtonCallbacks.Count - 1);
        callback();
    }

    public void AddBackButtonCallback(Action callback)
    {
        m_backButtonCallbacks.Add(callback);
    }

    public void ShowProfileStatsPanelBackButton()
    {
        m_profileStatsPanelBackButton.SetActive(true);
    }

    /// <summary>
    /// With clearCallbacks false the callbacks stay, for when the button is shown again.
    /// </summary>
    public void HideProfileStatsPanelBackButton(bool clearCallbacks)
    {
        m_profileStatsPanelBackButton.SetActive(false);

        if (clearCallbacks)
        {
            m_backButtonCallbacks.Clear();
        }
    }

    public void ShowSmallLoading()
    {
        m_smallLoading.SetActive(true);
    }

    public void HideSmallLoading()
    {
        m_smallLoading.SetActive(false);
    }

    /// <summary>
    /// Leaves the multiplayer panel for the duels list, where the multiplayer window offers the
    /// duel and tournament modes.
    /// </summary>
    public void FromMultiplayerPanelToDuelsList()
    {
        GetPanel(UIPanelType.Multiplayer).Hide();
        GetPanel(UIPanelType.DuelsList).Show();

        IWUIManager.Instance.ShowWindow("MultiplayerWindow");
    }

    /// <summary>
    /// The duels list's entry at index (the Duel tournaments fetched, in their order) is chosen:
    /// it becomes the active tournament, whose stake and prize the duel window shows and the duel
    /// charges.
    /// </summary>
    public void SelectDuel(int index)
    {
        ITournamentsManager tournaments = IWService<TournamentsService, ITournamentsManager>.Instance.Manager;
        tournaments.GetTournamentsInfo(TournamentType.Duel, duels =>
        {
            tournaments.ActiveTournament = duels[index];
        },
        error => Debug.LogError(error));
    }

    /// <summary>
    /// Leaves the multiplayer panel for the local-network duel (PvPPanel), where the player hosts
    /// or joins a game.
    /// </summary>
    public void FromMultiplayerPanelToLANLobby()
    {
        GetPanel(UIPanelType.Multiplayer).Hide();

        PvPPanel.runtime.gameObject.SetActive(true);
        PvPPanel.runtime.PanelEntered();
    }

    /// <summary>
    /// Called when a multiplayer battle begins: the battle window takes the screen, so the menu
    /// panels and the back button (with its callbacks) go.
    /// </summary>
    public void StartMultiplayerBattle()
    {
        foreach (UIPanelBase panel in m_panels)
        {
            if (panel.IsShown)
            {
                panel.Hide();
            }
        }

        HideProfileStatsPanelBackButton(true);
    }

    /// <summary>
    /// The handler of the player's character loading in the menu: the loaded hero stands on the
    /// main menu's hero spot.
    /// </summary>
    public void OnProfileCharacterLoaded(CharacterLoader loader)
    {
        loader.transform.position = m_mainMenuHeroPosition.position;
        loader.transform.rotation = m_mainMenuHeroPosition.rotation;
    }

    /// <summary>
    /// Called once the duel window has closed: its back button goes, and the multiplayer window
    /// that opened the duel comes back.
    /// </summary>
    public void OnExitDuel()
    {
        HideProfileStatsPanelBackButton(true);

        IWUIManager.Instance.ShowWindow("MultiplayerWindow");
    }

    /// <summary>
    /// Called once a tournament window has closed: the multiplayer window that opened it comes
    /// back.
    /// </summary>
    public void OnExitTOurnament()
    {
        IWUIManager.Instance.ShowWindow("MultiplayerWindow");
    }

    private UIPanelBase GetPanel(UIPanelType type)
    {
        return m_panels.First(panel => panel.Type == type);
    }
}
