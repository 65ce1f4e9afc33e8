/*
 * Runs the first-run login screen, where the player either registers as a guest under a typed name
 * or signs in with Facebook. Show resets the window to the login-type choice and prefills the name
 * from the selected profile. While the guest panel is active, Update trims the name to the length
 * cap and enables the guest button only for valid names. Guest registration adds a suffix to the
 * name, generates a password and registers with the user session service. If the name is taken it
 * retries with a new suffix; otherwise it saves the profile, hides the window and raises
 * EventRegistrationSuccessful. The Facebook path first tries to restore progress by Facebook id
 * and falls back to the same guest registration using the Facebook name.
 */
using System;
using CloudServiceStrategy;
using UnityEngine;
using UnityEngine.UI;

public class UIAuthorizationWindow : UIPanelBase {
    /// <summary>
    /// Update cuts anything longer than this, so a 16-character entry is reduced to its first 13
    /// characters.
    /// </summary>
    public const int MaxUsernameLength = 13;

    public Action EventRegistrationSuccessful;

    public Action EventAuthorizationSuccessful;

    public Action EventAuthorizationSkipped;

    [SerializeField]
    private InputField usernameInput;

    [SerializeField]
    private Text errorLabel;

    [SerializeField]
    private Button m_guestLoginButton;

    [SerializeField]
    private Image m_guestLoginButtonBackground;

    [SerializeField]
    private GameObject m_chooseLoginTypePanelDummy;

    [SerializeField]
    private GameObject m_guestLoginPanelDummy;

    [SerializeField]
    private Animator m_animator;

    /// <summary>
    /// Full name sent to RegisterUser; each name-conflict retry replaces it with a newly suffixed
    /// name.
    /// </summary>
    private string m_nameWithSuffix = string.Empty;

    private string m_generatedPassword = string.Empty;

    /// <summary>
    /// Set to true only on a successful registration callback and never cleared in this class.
    /// </summary>
    private bool m_isSuccesfullyRegistered;

    /// <summary>
    /// Kept apart from the animator state; the Escape handler and the registration callbacks use it
    /// to decide whether to quit or to hide.
    /// </summary>
    private bool m_isShown;

    public override bool IsShown {
        get {
            return m_isShown;
        }
    }

    public string ErrorMessage {
        get {
            return errorLabel.text;
        }
        set {
            errorLabel.text = value;
        }
    }

    public override void Show() {
        m_chooseLoginTypePanelDummy.SetActive(true);
        m_guestLoginPanelDummy.SetActive(false);
        m_animator.SetTrigger("Show");
        // The stored name loses its suffix for display; OnGuestRegistrationButtonClick adds a
        // suffix back if the typed text has none.
        usernameInput.text = GlobalDataKeeper.GetUsernameWithoutSuffix(GlobalDataKeeper.runtime.selectedProfile.playerName);
        // forceSet applies the colours and background even when interactable already has the
        // wanted value, so the button looks right each time the window opens.
        SetGuestLoginButtonInteractable(IsUsernameValid(usernameInput.text), true);
        m_isShown = true;
    }

    public override void Hide() {
        m_animator.SetTrigger("Hide");
        m_isShown = false;
    }

    private void Update() {
        if (m_guestLoginPanelDummy.activeSelf) {
            string name = usernameInput.text;
            if (name.Length > MaxUsernameLength) {
                usernameInput.text = name.Substring(0, MaxUsernameLength);
            }
            // Validates the text from before truncation; the truncated text is checked again on
            // the next frame.
            SetGuestLoginButtonInteractable(IsUsernameValid(name));
        }
        if (m_isShown && Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }
    }

    private bool IsUsernameValid(string name) {
        // A name needs at least 3 characters and no leading or trailing whitespace, so "abc"
        // passes while " ab" and "ab" fail.
        return name.Length >= 3 && name.Equals(name.Trim());
    }

    private void SetGuestLoginButtonInteractable(bool isInteractable, bool forceSet = false) {
        // Children are recoloured only when the state changes or the call forces it.
        if (m_guestLoginButton.interactable != isInteractable || forceSet) {
            m_guestLoginButton.interactable = isInteractable;
            Text[] texts = m_guestLoginButton.GetComponentsInChildren<Text>();
            foreach (Text text in texts) {
                text.color = isInteractable ? Color.white : Color.gray;
            }
            m_guestLoginButtonBackground.gameObject.SetActive(isInteractable);
        }
    }

    /// <summary>
    /// Copies the pending name, password and registered flag into the selected profile and writes
    /// the player table. The stored login keys and the cloud progress save are used only when
    /// registration succeeded.
    /// </summary>
    private void SavePlayerLoginData() {
        var profile = GlobalDataKeeper.runtime.selectedProfile;
        profile.LoginScreenShownAtLeastOnce = true;
        profile.playerName = m_nameWithSuffix;
        profile.playerPassword = m_generatedPassword;
        profile.IsRegistered = m_isSuccesfullyRegistered;

        if (m_isSuccesfullyRegistered) {
            SingletonGameObject<PersistentDataManager>.Instance.SetValue("localPlayer_Login", profile.playerName);
            SingletonGameObject<PersistentDataManager>.Instance.SetValue("localPlayer_Password", profile.playerPassword);
        }        

        // SavePlayers runs between OpenDB and CloseDB on the player database path.
        SQLSaver.OpenDB(SQLSaver.DBPath_player);
        GlobalDataKeeper.runtime.SavePlayers();
        SQLSaver.CloseDB();

        if (profile.IsRegistered) {
            IWService<UserSessionService, IUserSessionManager>.
                Instance.
                Manager.
                SaveUserProgress(null, saveUserProgressError => Debug.LogError("Failed to save user progress in cloud. Reason: " + saveUserProgressError));
        }
    }

    private void GenerateGuestUserPassword() {
        m_generatedPassword = Guid.NewGuid().ToString();
    }

    #region Handlers
    public void OnPlayAsGuestButtonClick() {
        m_chooseLoginTypePanelDummy.SetActive(false);
        m_guestLoginPanelDummy.SetActive(true);
    }

    public void OnGuestRegistrationButtonClick() {
        AudioControllerWrapper.runtime.PlaySound("UINextPrevShopItemButtonClick", false, false);

        IWUIManager.Instance.ShowWindow("LoadingWindow");
        m_nameWithSuffix = GlobalDataKeeper.DoesUsernameContainSuffix(usernameInput.text) ? usernameInput.text : GlobalDataKeeper.GetUsernameWithGeneratedSuffix(usernameInput.text);

        TrySaveCurrentUserLoginData();
    }

    private void TrySaveCurrentUserLoginData() {
        // Every attempt, including each retry, gets a fresh GUID password.
        GenerateGuestUserPassword();

        IWService<UserSessionService, IUserSessionManager>.Instance.Manager.
            RegisterUser(m_nameWithSuffix, m_generatedPassword,
            (profile, error) => {                
                IWUIManager.Instance.CloseWindow("LoadingWindow");

                if (string.IsNullOrEmpty(error)) {
                    IWService<AnalyticsService, IAnalyticsManager>.Instance.Manager.LogEvent("PlayerRegistered", new object[0]);
                    m_isSuccesfullyRegistered = true;
                } else if (error.Contains("already taken") || error.Contains("already exists")) {
                    CoroutineRunner.Instance.ExecuteAfterDelay(() => {
                        m_nameWithSuffix = GlobalDataKeeper.GetUsernameWithGeneratedSuffix(m_nameWithSuffix);
                        TrySaveCurrentUserLoginData();
                    }, 1.0f);
                    return;
                }

                // Any other error falls through to here, so the profile is saved with the current
                // registered flag and the success event still fires.
                SavePlayerLoginData();

                if (m_isShown) {
                    Hide();
                }
                EventRegistrationSuccessful.SafeInvoke();
            });
    }

    public void OnFacebookButtonClick() {
        IWUIManager.Instance.ShowWindow("LoadingWindow");
        // The first callback handles success and the second handles login failure; the third only
        // closes the loading window.
        SingletonGameObject<FacebookManager>.Instance.LogIn(
            () => {
                SingletonGameObject<FacebookManager>.Instance.GetUserName(playerName =>
                    SingletonGameObject<FacebookManager>.Instance.GetUserId(playerId => {
                        // The Facebook flag and id are stored before the restore attempt, so they
                        // stay stored even when the restore fails.
                        SingletonGameObject<PersistentDataManager>.Instance.SetValue("localPlayer_LoginedToFacebook", true);
                        SingletonGameObject<PersistentDataManager>.Instance.SetValue("localPlayer_FacebookID", playerId);
                        IWService<UserSessionService, IUserSessionManager>.Instance.Manager.RestoreUserProgressByFacebookId(
                            () => {
                                // After a restore, the profile data and the character are reloaded
                                // before the window closes and the success event fires.
                                GlobalDataKeeper.runtime.LoadProfileData();
                                GlobalDataKeeper.runtime.ReloadProfileCharacter(
                                    () => {                                        
                                        IWUIManager.Instance.CloseWindow("LoadingWindow");

                                        if (m_isShown) {
                                            Hide();
                                        }
                                        EventRegistrationSuccessful.SafeInvoke();
                                    }
                                );
                            },
                            error => {
                                // With no progress to restore, the Facebook name plus a generated
                                // suffix goes through guest registration. The loading window
                                // closes immediately while that registration is still pending.
                                m_nameWithSuffix = GlobalDataKeeper.GetUsernameWithGeneratedSuffix(playerName);
                                TrySaveCurrentUserLoginData();
                                IWUIManager.Instance.CloseWindow("LoadingWindow");
                            });
                    }, getFacebookIdError => {                        
                        Debug.LogError("Facebook debug: OnGetFacebookIdFailed, error = " + getFacebookIdError);
                        UIModalMessage.Show("FacebookLoginFailed");
                        IWUIManager.Instance.CloseWindow("LoadingWindow");
                    }), getUsernameError => {                        
                        Debug.LogError("Facebook debug: OnGetNameFailed");
                        UIModalMessage.Show("FacebookLoginFailed");
                        IWUIManager.Instance.CloseWindow("LoadingWindow");
                    });
            },
            error => {
                Debug.LogError("Facebook debug: OnLoginFailed");
                UIModalMessage.Show("FacebookLoginFailed");
                IWUIManager.Instance.CloseWindow("LoadingWindow");
            },
            () => {                
                IWUIManager.Instance.CloseWindow("LoadingWindow");
            }
        );
    }
    #endregion
}
