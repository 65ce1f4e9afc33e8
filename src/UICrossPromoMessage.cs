using System;
using UnityEngine;

/// <summary>
/// A message that promotes another game. CrossPromoMessageType names the promoted game in the keys
/// CrossPromoManager stores; Play now opens the game's store page.
/// </summary>
public class UICrossPromoMessage : UIModalMessage
{
    [SerializeField]
    private string m_crossPromoMessageType;
    [SerializeField]
    private string m_storeUrl;

    public event Action<UICrossPromoMessage> EventPlayNowButtonClicked;

    public string CrossPromoMessageType
    {
        get
        {
            return m_crossPromoMessageType;
        }
    }

    public void OnPlayNowButtonClick()
    {
        EventPlayNowButtonClicked.SafeInvoke(this);
        Application.OpenURL(m_storeUrl);
        OnCloseButtonClick();
    }
}
