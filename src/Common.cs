/*
 * Holds shared item-type name tables and a sprite helper that assigns the requested sprite name
 * only when the sprite's atlas contains it, otherwise falling back to a fixed placeholder sprite
 * name.
 */
using UnityEngine;

public static class Common
{
    public static string[] itemType = new string[]{"group", "cloth", "helmet", "shield", "sword", "bottle", "ability", "money", "medals", "empty"};
	public static string[] unlockItemType = new string[]{"cloth", "helmet", "shield", "sword", "ability"};

    public static void SetSprite(UISprite sprite, string spriteName)
    {
        // The lookup runs before assignment, so a name the atlas lacks is never set; sprite and
        // its atlas must be non-null.
        if (sprite.atlas.GetSprite(spriteName) != null)
        {
            sprite.spriteName = spriteName;
        }
        else
        {
            sprite.spriteName = "gui_k__null";
        }
    }

    public enum GiveItemsTypes
    {
        Group,
        Cloths,
        Helmet,
        Shield,
        Sword,
        Bottle,
        Ability,
        Money,
        Medals,
		Empty
    }
}
