/*
 * User account service covering login, registration or either, loading and creating profiles,
 * saving progress and restoring it by Facebook id, and tracking daily logins. Init takes the
 * IUserProfileFactory that supplies profiles. Results come back through callbacks, and profile
 * calls pass a UserProfile with a string.
 */
using System;

public interface IUserSessionManager
{
    UserProfile CurrentUserProfile { get; set; }

    void LoginUser(string username, string password, Action<UserProfile, string> onLoginComplete);
    void RegisterUser(string username, string password, Action<UserProfile, string> onSuccess);
    void LoginOrRegister(string username, string password, Action<UserProfile, string> onSuccess);
    void Init(IUserProfileFactory userProfileFactory);
    void LoadProfile(string userid, Action<UserProfile, string> onProfileLoaded);
    void CreateProfile(Action<UserProfile, string> onProfileLoaded);
    void SaveUserProgress(Action callback, Action<string> errorCallback);
    void RestoreUserProgressByFacebookId(Action callback, Action<string> errorCallback);
    void SaveUserLoginEvent(Action onCompleted, Action<string> onFailed);
    void HasUserLoggedInToday(Action<bool> onCompleted, Action<string> onFailed);
}
