/// <summary>
/// One prize of a level's win or loss list. itemId names a catalogue item (or "BetterItem", the
/// next upgrade of the worn item of itemType); itemType is one of Common.itemType.
/// </summary>
[System.Serializable]
public class Prize
{
    public string itemId = string.Empty;
    public string itemType = string.Empty;
    public int count = 1;
    /// <summary>
    /// A prize that is only for sale: it is shown but not given on a win.
    /// </summary>
    public bool isForMoney;
    public bool isShowBuyMoney;
}
