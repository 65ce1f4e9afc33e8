using UnityEngine;

/// <summary>
/// The counters of a profile's goods: energy and life bottles, medals, silver, gold and real
/// money.
/// </summary>
public class ProfileInfo : MonoBehaviour
{
    /// <summary>
    /// The instance that woke last.
    /// </summary>
    public static ProfileInfo runtime;

    public UILabel energyBottles;
    public UILabel lifeBottles;
    public UILabel medalCount;
    public UILabel silverCount;
    public UILabel goldCount;
    public UILabel realValue;

    void Awake()
    {
        runtime = this;
    }

    /// <summary>
    /// Shows the selected profile's counters.
    /// </summary>
    public void Enable()
    {
        UpdateValues();
    }

    /// <summary>
    /// Shows the selected profile's counters as they are now.
    /// </summary>
    public void UpdateValues()
    {
        BaseProfile profile = GlobalDataKeeper.runtime.selectedProfile;

        energyBottles.text = profile.energyPotions.ToString();
        lifeBottles.text = profile.healthPotions.ToString();
        medalCount.text = profile.medalsCount.ToString();
        silverCount.text = profile.silverCount.ToString();
        goldCount.text = profile.goldCount.ToString();
        realValue.text = profile.realCount.ToString();
    }

    /// <summary>
    /// Empties every counter, for when no profile is selected.
    /// </summary>
    public void Clean()
    {
        energyBottles.text = string.Empty;
        lifeBottles.text = string.Empty;
        medalCount.text = string.Empty;
        silverCount.text = string.Empty;
        goldCount.text = string.Empty;
        realValue.text = string.Empty;
    }
}
