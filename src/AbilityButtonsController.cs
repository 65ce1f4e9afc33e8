using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fight screen's ability buttons. The X, Y and Z buttons share a cooldown table that the AI
/// also keeps to when a bot uses its abilities.
/// </summary>
public class AbilityButtonsController : MonoBehaviour
{
    public static AbilityButtonsController runtime;

    /// <summary>
    /// Seconds before a button can be used again. The project ships no cooldown data; 10 s is the
    /// figure GamePlayAI's comment works its example with.
    /// </summary>
    public static Dictionary<AbilityButton, float> AbilityButtonsCooldowns = new Dictionary<AbilityButton, float>
    {
        { AbilityButton.X, 10f },
        { AbilityButton.Y, 10f },
        { AbilityButton.Z, 10f },
    };

    public GameObject abilityButtonsPannel;

    void Awake()
    {
        runtime = this;
    }
}
