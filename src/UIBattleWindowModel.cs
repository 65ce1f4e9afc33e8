/// <summary>
/// The battle window's state: the session of the battle being fought.
/// </summary>
public class UIBattleWindowModel : IWWindowModel
{
	public NetworkSession ActiveNetworkSession { get; set; }
}
