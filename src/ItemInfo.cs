/// <summary>
/// The profile's shop statistics for one item, matched by itemName.
/// </summary>
[System.Serializable]
public class ItemInfo
{
    public string itemName = string.Empty;
    public string boughtTime = string.Empty;
    /// <summary>
    /// How the item was got: "Bought" or "Free".
    /// </summary>
    public string unlockType = string.Empty;
    public int attemptsToBuy;
    public int numberOfPurchases;
    public int usedInFights;
    public int winFights;
    public int looseAndInterruptedFights;
}
