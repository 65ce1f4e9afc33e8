/*
 * A multiplayer menu panel that leads to online duels or the LAN lobby. Online duels need network
 * reachability. A registered profile logs in with credentials cached in persistent storage, while
 * an unregistered one is registered first, and on success tournament info is fetched before
 * switching to the duels list. Registration retries with a suffixed name when the name clashes,
 * and other failures close the loading window and show a connection message. Scroll-selection
 * sounds are subscribed while the panel is shown and unsubscribed on hide.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIMultiplayerPanel : UIPanelBase
{
    [SerializeField]
    private Transform m_scrollListContent;
    [SerializeField]
    private CenterInScrollRect m_centerInScroll;

    public override void Show()
    {
        base.Show();

        // Subscribing in Show and unsubscribing in Hide keeps one handler per showing, so each
        // Show needs a matching Hide to avoid duplicate sounds.
        m_centerInScroll.EventElementSelected += OnElementScrolledBy;
    }

    public override void Hide()
    {
        m_centerInScroll.EventElementSelected -= OnElementScrolledBy;

        base.Hide();
    }

    private void OnElementScrolledBy(int index)
    {
        AudioControllerWrapper.runtime.PlaySound("UIOnElementScrolledBy", false, false);
    }

    public void OnPUNDuelsButtonClick()
    {
        // This is only a device-level reachability check and does not confirm that the server
        // answers.
        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            IWUIManager.Instance.ShowWindow("LoadingWindow");

            BaseProfile playerProfile = GlobalDataKeeper.runtime.selectedProfile;

            if (playerProfile.IsRegistered)
            {
                string playerLogin;
                // Cached credentials take precedence over the profile; when missing, the profile's
                // values are stored so later logins reuse them.
                if (!SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("localPlayer_Login", out playerLogin))
                {
                    playerLogin = playerProfile.playerName;
                    SingletonGameObject<PersistentDataManager>.Instance.SetValue("localPlayer_Login", playerLogin);
                }

                string playerPassword;
                if (!SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("localPlayer_Password", out playerPassword))
                {
                    playerPassword = playerProfile.playerPassword;
                    SingletonGameObject<PersistentDataManager>.Instance.SetValue("localPlayer_Password", playerPassword);
                }

                IWService<UserSessionService, IUserSessionManager>.Instance.Manager.LoginOrRegister(playerLogin, playerPassword, onSuccess: (profile, error) =>
                {
                    if (string.IsNullOrEmpty(error))
                    {
                        FetchTournamentsInfoAndEnterDuelsList();
                    }
                    else if (error.Contains("invalid login parameters"))
                    {
                        // An invalid-login reply falls back to registering the profile, then
                        // continues to the duels list on success.
                        Debug.LogError("Failed to fetch tournaments info, error = " + error);
                        TryRegisterUserProfile(onSuccess: FetchTournamentsInfoAndEnterDuelsList);
                    }
                    else
                    {
                        Debug.LogError("Failed to fetch tournaments info, error = " + error);
                        IWUIManager.Instance.CloseWindow("LoadingWindow");
                        UIModalMessage.Show("CouldNotConnectToServer");
                    }
                });
            }
            else
            {
                TryRegisterUserProfile(onSuccess: FetchTournamentsInfoAndEnterDuelsList);
            }
        }
        else
        {
            UIModalMessage.Show("DuelsNotAvailableNotInInternetMessage");
        }

        AudioControllerWrapper.runtime.PlaySound("UINextPrevShopItemButtonClick");
    }

    /// <summary>
    /// Registers the selected profile's name and password. On success the profile is marked
    /// registered, the credentials are cached, players are saved locally and progress is pushed to
    /// the cloud before onSuccess runs.
    /// </summary>
    private void TryRegisterUserProfile(Action onSuccess)
    {
        IWUIManager.Instance.ShowWindow("LoadingWindow");

        BaseProfile playerProfile = GlobalDataKeeper.runtime.selectedProfile;

        IWService<UserSessionService, IUserSessionManager>.Instance.Manager.RegisterUser(playerProfile.playerName, playerProfile.playerPassword, onSuccess: (profile, error) =>
        {
            IWUIManager.Instance.CloseWindow("LoadingWindow");

            if (string.IsNullOrEmpty(error))
            {
                playerProfile.IsRegistered = true;

                SingletonGameObject<PersistentDataManager>.Instance.SetValue("localPlayer_Login", playerProfile.playerName);
                SingletonGameObject<PersistentDataManager>.Instance.SetValue("localPlayer_Password", playerProfile.playerPassword);

                SQLSaver.OpenDB(SQLSaver.DBPath_player);
                GlobalDataKeeper.runtime.SavePlayers();
                SQLSaver.CloseDB();

                IWService<UserSessionService, IUserSessionManager>.Instance.Manager.SaveUserProgress(callback: null, errorCallback: (saveUserProgressError) => {
                    Debug.LogError("Failed to save user progress in cloud. Reason: " + saveUserProgressError);
                });

                onSuccess.SafeInvoke();
            }
            else if (error.Contains("already taken") || error.Contains("already exists"))
            {
                // On a name clash, after one second the name gets a generated suffix and
                // registration runs again; this repeats until success or a different error.
                CoroutineRunner.Instance.ExecuteAfterDelay(() =>
                {
                    playerProfile.playerName = GlobalDataKeeper.GetUsernameWithGeneratedSuffix(playerProfile.playerName);
                    TryRegisterUserProfile(onSuccess);
                }, 
                delaySeconds: 1.0f);
            }
            else if (error.Contains("Could not resolve host"))
            {
                Debug.LogError("Failed to RegisterUserProfile, error = " + error);
                IWUIManager.Instance.CloseWindow("LoadingWindow");
                UIModalMessage.Show("CouldNotConnectToServer");
            }
            else
            {
                // Other errors keep the loading window up for five seconds before closing it and
                // showing the connection message.
                Debug.LogError("Failed to RegisterUserProfile, error = " + error);
                IWUIManager.Instance.ShowWindow("LoadingWindow");
                CoroutineRunner.Instance.ExecuteAfterDelay(() =>
                {
                    IWUIManager.Instance.CloseWindow("LoadingWindow");
                    UIModalMessage.Show("CouldNotConnectToServer");
                }, 
                delaySeconds: 5.0f);
            }
        });
    }

    /// <summary>
    /// If tournament info has not been fetched, the download is started and the duels list opens
    /// after a fixed 3-second delay, without waiting on the download to complete.
    /// </summary>
    private void FetchTournamentsInfoAndEnterDuelsList()
    {
        if (!IWService<TournamentsService, ITournamentsManager>.Instance.Manager.TournamentsInfoFetched)
        {
            IWService<TournamentsService, ITournamentsManager>.Instance.Manager.DownloadTournamentsInfo();

            IWUIManager.Instance.ShowWindow("LoadingWindow");
            CoroutineRunner.Instance.ExecuteAfterDelay(() =>
            {
                IWUIManager.Instance.CloseWindow("LoadingWindow");
                UIController.runtime.FromMultiplayerPanelToDuelsList();
            }, delaySeconds: 3.0f);
        }
        else
        {
            IWUIManager.Instance.CloseWindow("LoadingWindow");
            UIController.runtime.FromMultiplayerPanelToDuelsList();
        }
    }

    public void OnLANDuelsButtonClick()
    {
        UIController.runtime.FromMultiplayerPanelToLANLobby();

        AudioControllerWrapper.runtime.PlaySound("UINextPrevShopItemButtonClick");
    }
}
