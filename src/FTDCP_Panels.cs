/// <summary>
/// The panels of the fight test's developer control panel; FightTestTuning keeps the current one.
/// No panel is named by the code yet.
/// </summary>
public enum FTDCP_Panels
{
}
