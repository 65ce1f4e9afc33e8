using UnityEngine;

/// <summary>
/// The fight test panel's info about the player side, beside EnemyFightInfo: the player's name,
/// the running animation set and the last ability item used.
/// </summary>
public class ProfileFightInfo : MonoBehaviour
{
    public static ProfileFightInfo runtime;
    public FightTestEditor fte;
    public UILabel profileName;
    public UILabel animSetName;
    public UILabel itemName;

    void Awake()
    {
        runtime = this;
    }

    /// <summary>
    /// Follows the test fight's player animation player and shows the player's name.
    /// </summary>
    public void Enable()
    {
        fte = FightTestEditor.runtime;
        fte.player_set.animSetStarted -= SetAnimSet;
        fte.player_set.animSetStarted += SetAnimSet;
        if (fte.player.profile != null)
            profileName.text = fte.player.profile.playerName;
        SetAnimSet(fte.player_set.CurrentSet);
    }

    /// <summary>
    /// A null set keeps the previous name.
    /// </summary>
    private void SetAnimSet(AnimationSet set)
    {
        if (set == null)
            return;
        animSetName.text = set.setName;
    }

    /// <summary>
    /// Shows the ability item the player just used.
    /// </summary>
    public void SetItem(BaseItem item)
    {
        itemName.text = item.itemName;
    }
}
