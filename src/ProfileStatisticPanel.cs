using UnityEngine;

/// <summary>
/// The fight test's summary of the selected profile: its money and fight counts.
/// </summary>
public class ProfileStatisticPanel : MonoBehaviour
{
    public UILabel statsLabel;

    public void UpdateStats()
    {
        BaseProfile profile = GlobalDataKeeper.runtime.selectedProfile;
        statsLabel.text = "Silver: " + profile.silverCount + "  Gold: " + profile.goldCount + "  Medals: " + profile.medalsCount
            + "\nFirst wins: " + profile.gameProgress.winFirstCount
            + "\nRepeated wins: " + profile.gameProgress.winSecFightsCount
            + "\nLosses: " + profile.gameProgress.looseFightsCount
            + "\nExits: " + profile.gameProgress.exitFightsCount;
    }
}
