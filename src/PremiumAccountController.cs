using System;
using UnityEngine;

/// <summary>
/// Knows whether the player owns the premium account, as the store reports it, and buys it.
/// </summary>
public class PremiumAccountController : SingletonGameObject<PremiumAccountController>
{
    private const string PremiumAccountProductId = "premium_account";

    /// <summary>
    /// The status from the last store answer. A failed refresh keeps the previous value.
    /// </summary>
    public bool IsPremiumAccount { get; private set; }

    protected override void Init()
    {
        base.Init();
        RefreshPremiumAccountStatus(callback: null);
    }

    public void RefreshPremiumAccountStatus(Action<bool> callback, Action<string> errorCallback = null)
    {
        InAppStore.RestorePurchases(onRestored: (ownedProductIds) =>
        {
            IsPremiumAccount = ownedProductIds.Contains(PremiumAccountProductId);
            callback.SafeInvoke(IsPremiumAccount);
        }, onFailed: (error) =>
        {
            Debug.LogError("Failed to refresh premium account status. Reason: " + error);
            errorCallback.SafeInvoke(error);
        });
    }

    /// <summary>
    /// Buys the premium account; onPurchased runs only once the store confirms the payment,
    /// onFailed when the store refuses it.
    /// </summary>
    public void PurchasePremiumAccount(string purchaseReason, Action onPurchased, Action<string> onFailed = null)
    {
        Debug.Log("Purchasing premium account: " + purchaseReason);
        InAppStore.Purchase(PremiumAccountProductId, onPurchased: () =>
        {
            IsPremiumAccount = true;
            onPurchased.SafeInvoke();
        }, onFailed: (error) =>
        {
            Debug.LogError("Failed to purchase premium account. Reason: " + error);
            onFailed.SafeInvoke(error);
        });
    }
}
