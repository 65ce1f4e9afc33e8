/// <summary>
/// Empty model for the multiplayer menu window, which holds no state.
/// </summary>
public class UIMultiplayerWindowModel : IWWindowModel
{
}
