// Stand-in for the app store's in-app billing (no store on these machines): answers UNPAID. Nothing is owned and no purchase goes through unless a test's own SetOwnedForTest call grants it.
using System;
using System.Collections.Generic;

public static class InAppStore
{
    static readonly HashSet<string> s_ownedProductIds = new HashSet<string>();

    /// <summary>Hands back the ids of the products the player owns: only those a test granted.</summary>
    public static void RestorePurchases(Action<IList<string>> onRestored, Action<string> onFailed)
    {
        onRestored(new List<string>(s_ownedProductIds));
    }

    /// <summary>Buys a product. Nobody pays here, so it fails unless a test granted the product.</summary>
    public static void Purchase(string productId, Action onPurchased, Action<string> onFailed)
    {
        if (s_ownedProductIds.Contains(productId))
            onPurchased();
        else
            onFailed("Purchase of " + productId + " was not paid");
    }

    /// <summary>For tests only: marks a product as paid for (owned) or not.</summary>
    public static void SetOwnedForTest(string productId, bool owned)
    {
        if (owned)
            s_ownedProductIds.Add(productId);
        else
            s_ownedProductIds.Remove(productId);
    }
}
