using UnityEngine;

/// <summary>
/// Holds the widgets of one inventory entry; InventoryEditor1 fills them. weared and purchased
/// mark whether the item is worn or only owned, newObj marks an item not yet looked at.
/// </summary>
public class InventoryItem : MonoBehaviour
{
    public UILabel name_lbl;
    public UILabel abilityType_lbl;
    public UISprite image;
    public GameObject weared;
    public GameObject purchased;
    public GameObject newObj;

    public InventoryEditor1 inventory;
    public string itemId;
}
