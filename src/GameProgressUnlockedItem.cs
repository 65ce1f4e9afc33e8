using UnityEngine;

/// <summary>
/// A row of the unlock panel that names a level or a tournament: one to pass or unlock in the need
/// list, one whose prizes help in the get list.
/// </summary>
public class GameProgressUnlockedItem : MonoBehaviour
{
    /// <summary>"Level:" or "Tournament:".</summary>
    public UILabel levelType;
    public UILabel levelName;
}
