using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The player's account over the data storage (DataStorageService): the profile is kept on the
/// storage's user object ("_User"), whose id is the profile's Uid. Saved progress is the player
/// database file, stored with the user together with the Facebook id, so that another install
/// signed in to the same Facebook account can restore it.
/// </summary>
public class UserSessionManager : IWManager<UserSessionManager>, IUserSessionManager
{
    private const string UsersTableName = "_User";
    private const string NoUserError = "No user is logged in.";

    private IUserProfileFactory m_userProfileFactory;

    private static IDataStorageManager DataStorage
    {
        get { return IWService<DataStorageService, IDataStorageManager>.Instance.Manager; }
    }

    private static string PlayerDatabasePath
    {
        get { return GlobalDataKeeper.GetPersistentDataPath() + "/" + SQLSaver.DBPath_player; }
    }

    #region IUserSessionManager implementation

    /// <summary>
    /// Null until a login, registration or profile load succeeds.
    /// </summary>
    public UserProfile CurrentUserProfile { get; set; }

    /// <summary>
    /// The storage's signed-in user (kept from the last run) is taken up once the storage has its
    /// manager, so that a restarted game saves to the same player.
    /// </summary>
    public void Init(IUserProfileFactory userProfileFactory)
    {
        m_userProfileFactory = userProfileFactory;
        StartCoroutine(TakeUpSignedInUser());
    }

    private IEnumerator TakeUpSignedInUser()
    {
        yield return null;
        if (CurrentUserProfile == null && DataStorage != null && DataStorage.SessionId != null)
        {
            LoadProfile(DataStorage.SessionId, null);
        }
    }

    public void LoginUser(string username, string password, Action<UserProfile, string> onLoginComplete)
    {
        DataStorage.SignIn(username, password, (userId, error) => OnSignedIn(userId, error, onLoginComplete));
    }

    /// <summary>
    /// Signs the new user up and makes its profile.
    /// </summary>
    public void RegisterUser(string username, string password, Action<UserProfile, string> onSuccess)
    {
        DataStorage.SignUp(username, password, null, (userId, error) =>
        {
            if (error != null)
            {
                onSuccess.SafeInvoke(null, error);
                return;
            }
            CreateProfile(onSuccess);
        });
    }

    public void LoginOrRegister(string username, string password, Action<UserProfile, string> onSuccess)
    {
        DataStorage.SignInOrSignUp(username, password, (userId, error) => OnSignedIn(userId, error, onSuccess));
    }

    /// <summary>
    /// The loaded profile becomes CurrentUserProfile.
    /// </summary>
    public void LoadProfile(string userid, Action<UserProfile, string> onProfileLoaded)
    {
        DataStorage.GetObject(UsersTableName, userid, (userObject, error) =>
        {
            if (error != null)
            {
                onProfileLoaded.SafeInvoke(null, error);
                return;
            }
            UserProfile profile = m_userProfileFactory.GetProfile();
            profile.Deserialize(userObject);
            CurrentUserProfile = profile;
            onProfileLoaded.SafeInvoke(profile, null);
        });
    }

    /// <summary>
    /// A fresh profile of the factory's type for the signed-in user, saved and made CurrentUserProfile.
    /// </summary>
    public void CreateProfile(Action<UserProfile, string> onProfileLoaded)
    {
        if (DataStorage.SessionId == null)
        {
            onProfileLoaded.SafeInvoke(null, NoUserError);
            return;
        }
        UserProfile profile = m_userProfileFactory.GetProfile();
        profile.Uid = DataStorage.SessionId;
        DataStorage.SaveObject(profile.Serialize(), UsersTableName, (savedObject, error) =>
        {
            if (error != null)
            {
                onProfileLoaded.SafeInvoke(null, error);
                return;
            }
            CurrentUserProfile = profile;
            onProfileLoaded.SafeInvoke(profile, null);
        });
    }

    /// <summary>
    /// Saves the current profile, the player database and the stored Facebook id with the user.
    /// </summary>
    public void SaveUserProgress(Action callback, Action<string> errorCallback)
    {
        if (CurrentUserProfile == null)
        {
            errorCallback.SafeInvoke(NoUserError);
            return;
        }
        IDictionary<string, object> userObject = CurrentUserProfile.Serialize();
        if (File.Exists(PlayerDatabasePath))
        {
            userObject["progress"] = Convert.ToBase64String(File.ReadAllBytes(PlayerDatabasePath));
        }
        string facebookId;
        if (SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("localPlayer_FacebookID", out facebookId))
        {
            userObject["facebookId"] = facebookId;
        }
        DataStorage.SaveObject(userObject, UsersTableName, (savedObject, error) =>
        {
            if (error != null)
            {
                errorCallback.SafeInvoke(error);
                return;
            }
            callback.SafeInvoke();
        });
    }

    /// <summary>
    /// Writes the player database saved with the stored Facebook id back to its file; the caller
    /// then loads the profiles from it. Fails when no progress was saved for that id.
    /// </summary>
    public void RestoreUserProgressByFacebookId(Action callback, Action<string> errorCallback)
    {
        string facebookId;
        if (!SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("localPlayer_FacebookID", out facebookId) || string.IsNullOrEmpty(facebookId))
        {
            errorCallback.SafeInvoke("No Facebook id is stored.");
            return;
        }
        Dictionary<string, object> filter = new Dictionary<string, object>
        {
            { "facebookId", facebookId }
        };
        DataStorage.GetObjectWithFilter(UsersTableName, filter, (userObject, error) =>
        {
            if (error != null)
            {
                errorCallback.SafeInvoke(error);
                return;
            }
            if (!userObject.ContainsKey("progress") || userObject["progress"] == null)
            {
                errorCallback.SafeInvoke("No progress is saved for this Facebook id.");
                return;
            }
            File.WriteAllBytes(PlayerDatabasePath, Convert.FromBase64String((string)userObject["progress"]));
            callback.SafeInvoke();
        });
    }

    /// <summary>
    /// Records the time of this login with the user.
    /// </summary>
    public void SaveUserLoginEvent(Action onCompleted, Action<string> onFailed)
    {
        if (CurrentUserProfile == null)
        {
            onFailed.SafeInvoke(NoUserError);
            return;
        }
        Dictionary<string, object> userObject = new Dictionary<string, object>
        {
            { "uid", CurrentUserProfile.Uid },
            { "lastLoginDate", DateTime.UtcNow }
        };
        DataStorage.SaveObject(userObject, UsersTableName, (savedObject, error) =>
        {
            if (error != null)
            {
                onFailed.SafeInvoke(error);
                return;
            }
            onCompleted.SafeInvoke();
        });
    }

    /// <summary>
    /// True when the last recorded login falls on today's local date.
    /// </summary>
    public void HasUserLoggedInToday(Action<bool> onCompleted, Action<string> onFailed)
    {
        if (CurrentUserProfile == null)
        {
            onFailed.SafeInvoke(NoUserError);
            return;
        }
        DataStorage.GetObject(UsersTableName, CurrentUserProfile.Uid, (userObject, error) =>
        {
            if (error != null)
            {
                onFailed.SafeInvoke(error);
                return;
            }
            bool loggedInToday = userObject.ContainsKey("lastLoginDate") && userObject["lastLoginDate"] != null
                && Convert.ToDateTime(userObject["lastLoginDate"]).ToLocalTime().Date == DateTime.Now.Date;
            onCompleted.SafeInvoke(loggedInToday);
        });
    }

    #endregion

    private void OnSignedIn(string userId, string error, Action<UserProfile, string> onComplete)
    {
        if (error != null)
        {
            onComplete.SafeInvoke(null, error);
            return;
        }
        LoadProfile(userId, onComplete);
    }
}
