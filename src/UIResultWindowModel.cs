/// <summary>
/// Holds the win flag that the result view shows, plus the session and fight references.
/// </summary>
public class UIResultWindowModel : IWWindowModel
{
	public bool IsWinner { get; set; }

	public NetworkSession ActiveNetworkSession { get; set; }

	public FightController CurrentFightController { get; set; }
}
