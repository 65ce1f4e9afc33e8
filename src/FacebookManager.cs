/*
 * Wraps the Facebook SDK: Init starts the SDK, LogIn asks for one read permission and reports
 * through exactly one of three callbacks, and GetUserName and GetUserId each fetch a single field
 * of the current user through GetMyField. Each result arrives later through an SDK callback, not
 * as a return value.
 */
using System;
using Facebook.Unity;

/// <summary>
/// The game's access to Facebook: logging in and reading the player's name and id.
/// </summary>
public class FacebookManager : SingletonGameObject<FacebookManager>
{
    /// <summary>
    /// LogIn requests only this permission.
    /// </summary>
    private static readonly string[] ReadPermissions = { "public_profile" };

    protected override void Init()
    {
        base.Init();
        FB.Init();
    }

    /// <summary>
    /// The URL of the public profile picture of the given user at the given size.
    /// </summary>
    public static string GetAvatarURLByFacebookId(string facebookId, int width, int height)
    {
        // Width and height fill the query directly, e.g. 100 and 50 give width=100&height=50; the
        // id is inserted as given.
        return string.Format("https://graph.facebook.com/{0}/picture?width={1}&height={2}", facebookId, width, height);
    }

    public void LogIn(Action onSuccess, Action<string> errorCallback, Action loginCanceledCallback)
    {
        FB.LogInWithReadPermissions(ReadPermissions, (result) =>
        {
            // Cancellation is tested before Error, so a cancelled login reaches only the cancel
            // callback.
            if (result.Cancelled)
                loginCanceledCallback.SafeInvoke();
            else if (!string.IsNullOrEmpty(result.Error))
                errorCallback.SafeInvoke(result.Error);
            else
                onSuccess.SafeInvoke();
        });
    }

    public void GetUserName(Action<string> onSuccess, Action<string> errorCallback)
    {
        GetMyField("name", onSuccess, errorCallback);
    }

    public void GetUserId(Action<string> onSuccess, Action<string> errorCallback)
    {
        GetMyField("id", onSuccess, errorCallback);
    }

    private void GetMyField(string field, Action<string> onSuccess, Action<string> errorCallback)
    {
        FB.API("/me?fields=" + field, HttpMethod.GET, (result) =>
        {
            // On success the value is looked up under the same field name that was requested.
            if (!string.IsNullOrEmpty(result.Error))
                errorCallback.SafeInvoke(result.Error);
            else
                onSuccess.SafeInvoke(result.ResultDictionary[field].ToString());
        });
    }
}
