using UnityEngine;

/// <summary>
/// A row of the unlock panel that names an item or a currency: in the need list, what the chosen
/// level still wants (categoryName holds the item's category, or the missing amount of a currency);
/// in the get list, an item that gives it, with its buy button.
/// </summary>
public class ItemUnlockedItem : MonoBehaviour
{
    public UILabel itemName;
    public UILabel categoryName;
    public UIButton buyButton;
}
