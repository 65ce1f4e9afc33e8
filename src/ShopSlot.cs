using UnityEngine;

/// <summary>
/// A slot of the shop. Its ItemType numbers are those of BaseItem.type (see the global ItemType):
/// Shirt is the body cloth, 1.
/// </summary>
public class ShopSlot : MonoBehaviour
{
    public enum ItemType
    {
        Pack,
        Shirt,
        Helmet,
        Shield,
        Sword,
        Bottle,
        Ability,
        Money
    }
}
