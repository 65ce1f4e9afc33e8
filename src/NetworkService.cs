/// <summary>
/// High-level service for the multiplayer connection, rooms and events.
/// </summary>
public class NetworkService : IWService<NetworkService, INetworkManager>
{

}
