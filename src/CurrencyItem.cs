using UnityEngine;

/// <summary>
/// Holds the widgets of one currency pack in BuyCurrency's grids. The is* objects carry the
/// toggles that mark the price kind: free, silver, gold or real money.
/// </summary>
public class CurrencyItem : MonoBehaviour
{
    public UISprite image;
    public UILabel itemName;
    public UILabel count;

    public GameObject isFree;
    public GameObject isSilver;
    public GameObject isGold;
    public GameObject isReal;
}
