using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's side outside PvP. profileStats holds the profile's goods and the cloth and helmet
/// multipliers the tuning panel edits; abilityItems the bought ability items whose gestures the
/// player can draw.
/// </summary>
public class ProfileFighter : Fighter
{
    public ProfileStats profileStats = new ProfileStats();

    [System.NonSerialized]
    public List<BaseItem> abilityItems = new List<BaseItem>();

    /// <summary>
    /// Copies the character's profile into profileStats and collects its ability items (type 6).
    /// </summary>
    public override void InitStats()
    {
        BaseProfile profile = character.profile;
        if (profile == null)
            return;

        profileStats.real = profile.realCount;
        profileStats.silver = profile.silverCount;
        profileStats.gold = profile.goldCount;
        profileStats.medals = profile.medalsCount;
        profileStats.life = profile.healthPotions;
        profileStats.energy = profile.energyPotions;
        profileStats.cloth = Mathf.RoundToInt(ItemMultiplyer(profile.getItemCloth()));
        profileStats.helmet = Mathf.RoundToInt(ItemMultiplyer(profile.getItemHelmet()));

        abilityItems = profile.itemsBought.Where(a => a != null && a.type == 6 && a.ability != null).ToList();
    }

    /// <summary>
    /// Armour is the mean of the cloth and helmet multipliers in profileStats; shield and sword come
    /// from the worn items.
    /// </summary>
    protected override void CountParams()
    {
        BaseProfile profile = character.profile;
        armour = (profileStats.cloth + profileStats.helmet) / 2f;
        if (profile == null)
            return;

        shieldArmour = ItemMultiplyer(profile.getItemShield());
        attack = ItemMultiplyer(profile.getItemSword());
    }

    protected override IEnumerable<Ability> GetAttackAbilities()
    {
        return abilityItems.Where(a => !a.ability.isHealth).Select(a => a.ability);
    }
}
