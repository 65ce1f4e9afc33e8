/// <summary>
/// High-level service for the player's account: logging in, registering and saving progress.
/// </summary>
public class UserSessionService : IWService<UserSessionService, IUserSessionManager>
{

}
