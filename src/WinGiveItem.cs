using UnityEngine;

/// <summary>
/// One prize in the grid of the after-fight window (WinWIndow.Fill): the item, its multiplyer,
/// name and picture, and the prize's item type (one of Common.itemType).
/// </summary>
public class WinGiveItem : MonoBehaviour
{
    public BaseItem item;
    public string itemType = string.Empty;

    public UILabel itemMult;
    public UILabel itemName;
    public UISprite picture;
}
