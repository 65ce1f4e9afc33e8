using System;
using UnityEngine;

/// <summary>
/// Asks the player to confirm buying the premium account. Exactly one of the three events is
/// raised for a message: the store confirmed the payment, the store refused it, or the player
/// closed the message without buying. The message closes itself after any of them.
/// </summary>
public class UIConfirmBuyPremiumAccountMessage : UIModalMessage
{
    public event Action<UIConfirmBuyPremiumAccountMessage> EventPremiumAccountPurchasedSuccessfully;
    public event Action<UIConfirmBuyPremiumAccountMessage> EventPremiumAccountPurchaseFailed;
    public event Action<UIConfirmBuyPremiumAccountMessage> EventPremiumAccountPurchaseCancelled;

    public void OnBuyButtonClick()
    {
        SingletonGameObject<PremiumAccountController>.Instance.PurchasePremiumAccount("Confirm buy premium account message",
            onPurchased: () =>
            {
                EventPremiumAccountPurchasedSuccessfully.SafeInvoke(this);
                base.OnCloseButtonClick();
            },
            onFailed: (error) =>
            {
                EventPremiumAccountPurchaseFailed.SafeInvoke(this);
                base.OnCloseButtonClick();
            });
    }

    public override void OnCloseButtonClick()
    {
        EventPremiumAccountPurchaseCancelled.SafeInvoke(this);
        base.OnCloseButtonClick();
    }
}
