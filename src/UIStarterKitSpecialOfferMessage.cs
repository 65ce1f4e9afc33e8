using UnityEngine;

/// <summary>
/// The starter kit offer's "more info" message. Its buy button asks the store for the kit: only a
/// payment the store confirms buys the offer, which then ends. The message closes itself after the
/// store's answer.
/// </summary>
public class UIStarterKitSpecialOfferMessage : UIModalMessage
{
    private const string StarterKitProductId = "starter_kit";

    public void OnBuyButtonClick()
    {
        InAppStore.Purchase(StarterKitProductId, onPurchased: () =>
        {
            SingletonGameObject<SpecialOfferController>.Instance.StarterKitSpecialOffer.BuyOffer();
            OnCloseButtonClick();
        }, onFailed: (error) =>
        {
            Debug.LogError("Failed to purchase the starter kit. Reason: " + error);
            OnCloseButtonClick();
        });
    }
}
