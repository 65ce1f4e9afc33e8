/// <summary>
/// Flat list of identifiers numbered explicitly from 0 to 31 and grouped by prefix: ProfileStats,
/// Levels, Shop and Inventory. Each group's head comes first, then its prefixed entries. Because
/// every value is explicit, inserting a member shifts no others, and no two members share a value.
/// </summary>
public enum MPC
{
    ProfileStats = 0,
    ProfileStats_Medals = 1,
    ProfileStats_Silver = 2,
    ProfileStats_Gold = 3,
    ProfileStats_Real = 4,
    ProfileStats_Life = 5,
    ProfileStats_Energy = 6,
    ProfileStats_ProfileRating = 7,
    Levels = 8,
    Levels_LevelsObjectDescription = 9,
    Levels_LevelsObjectName = 10,
    Levels_LevelsListSelectLevel = 11,
    Levels_LevelsListCurrentLevelPath = 12,
    Levels_LevelsEnemyVsProfile = 13,
    Shop = 14,
    Shop_ShopGroups = 15,
    Shop_ShopHelmets = 16,
    Shop_ShopSwords = 17,
    Shop_ShopCloth = 18,
    Shop_ShopShields = 19,
    Shop_ShopMoneySilver = 20,
    Shop_ShopMoneyGold = 21,
    Shop_ShopBottlesLife = 22,
    Shop_ShopBottlesEnergy = 23,
    Shop_ShopAbilities = 24,
    Inventory = 25,
    Inventory_InventoryHelmets = 26,
    Inventory_InventorySwords = 27,
    Inventory_InventoryClothBody = 28,
    Inventory_InventoryShields = 29,
    Inventory_InventoryAbilities = 30,
    Inventory_InventoryBottles = 31
}
