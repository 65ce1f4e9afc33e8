using UnityEngine;

/// <summary>
/// One entry of the recommend-to-buy window after a fight: an item the player could buy next.
/// Setting item redraws the entry, including whether the fighter's money covers the price.
/// </summary>
public class RecomItem : MonoBehaviour
{
    public UISprite image;
    public UILabel itemName;
    public UILabel price;

    public GameObject isSilver;
    public GameObject isGold;
    public GameObject isReal;
    public GameObject isMoneyOk;
    public GameObject isMoneyNeed;

    /// <summary>
    /// The item shown; RecommendToBuyWindow.Refresh assigns it back to item to redraw.
    /// </summary>
    public BaseItem _item;

    public BaseItem item
    {
        get
        {
            return _item;
        }
        set
        {
            _item = value;
            Show();
        }
    }

    private void Show()
    {
        image.spriteName = _item.spriteName;
        itemName.text = _item.itemName;
        price.text = _item.price.ToString();

        isSilver.SetActive(_item.priceValue == 1);
        isGold.SetActive(_item.priceValue == 2);
        isReal.SetActive(_item.priceValue == 3);

        // Same rule as RecommendToBuyWindow.Fill: priceValue 1 is paid in silver, 2 in gold; a
        // free item and real money (3) are always within reach.
        var stats = GameplayController.runtime.fighters.profileFighter.profileStats;
        bool enoughMoney = !(_item.priceValue == 1 && stats.silver < _item.price) &&
            !(_item.priceValue == 2 && stats.gold < _item.price);

        isMoneyOk.SetActive(enoughMoney);
        isMoneyNeed.SetActive(!enoughMoney);
    }
}
