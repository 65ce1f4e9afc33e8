/// <summary>
/// Produces a new, empty KnightsUserProfile as the profile type for each request.
/// </summary>
public class KnightsUserProfileFactory : IUserProfileFactory {
    #region IUserProfileFactory implementation

    public UserProfile GetProfile() {
        UserProfile result = new KnightsUserProfile();

        return result;
    }

    #endregion
}
