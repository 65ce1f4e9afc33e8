/*
 * Serializable item array plus a full-version item ID, which starts empty and is set by neither
 * constructor.
 */
using System.Collections.Generic;

[System.Serializable]
public class ItemData
{
    public string fullVersionItemID = string.Empty;
    public BaseItem[] items;
    public ItemData()
    {
    }
    public ItemData(List<BaseItem> newItems)
    {
        items = newItems.ToArray();
    }
}
