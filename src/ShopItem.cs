/*
 * Holds references to one shop entry's state objects and UI widgets: price, name, medal count,
 * image and buy/wear buttons. It has no behaviour of its own; the public fields are serialized and
 * set from outside.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    public GameObject isMedalsNeed;
    public GameObject isFree;
    public GameObject isSilver;
    public GameObject isGold;
    public GameObject isReal;
    public GameObject isMoneyNeed;
    public GameObject isMoneyOk;
    public GameObject isBought;
    public GameObject isWeared;
    public GameObject isPurchased;

    public UILabel medalsCount;
    public UILabel price;
    public UILabel itemName;
    public UILabel multiplyer;
    public UILabel abilityType;
    public UISprite image;
    public UIButtonMessage buyButton;
    public UIButtonMessage wearButton;
    public Transform btn_needMoney;
    public GameObject newObj;
}
