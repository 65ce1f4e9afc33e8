using UnityEngine;

namespace Host
{
    /// <summary>
    /// The recommendations window's buy-currency window (BuyCurrency): the currency packs in a
    /// silver and a gold grid. The recovery opens it when the money is short (and its countdown
    /// waits while it is open), so it sits on the fight screen, over the end of the fight as over
    /// the after-fight windows.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>The buy-currency window's silver and gold tabs.</summary>
        const int CurrencyTabsGroup = 60;

        /// <summary>
        /// The window, open while its toggle (among the fight's tabs) is on; its Silver and Gold
        /// buttons show that tab's packs (BuyCurrency.SetSilver/SetGold), its Close button turns the
        /// toggle off.
        /// </summary>
        static void BuildBuyCurrency(RecommendToBuyWindow recom, Transform tabs, Transform screen)
        {
            UIToggle open = Toggle("BuyCurrency", tabs, 0, false);
            UIToggle silverTab = Toggle("SilverPacks", tabs, CurrencyTabsGroup, true);
            UIToggle goldTab = Toggle("GoldPacks", tabs, CurrencyTabsGroup, false);
            var buy = Add("BuyCurrency", screen, typeof(BuyCurrency)).GetComponent<BuyCurrency>();
            Link(recom, nameof(RecommendToBuyWindow.buyCurrencyToggle), open);
            Link(recom, nameof(RecommendToBuyWindow.buyCurrency), buy);
            Link(buy, nameof(BuyCurrency.silver), silverTab);
            Link(buy, nameof(BuyCurrency.gold), goldTab);
            Link(buy, nameof(BuyCurrency.silverGrid), Grid("SilverPacks", "Grid", buy.transform));
            Link(buy, nameof(BuyCurrency.goldGrid), Grid("GoldPacks", "Grid", buy.transform));
            Link(buy, nameof(BuyCurrency.currencyItemPrefab), Prefabs.CurrencyItemRow());
            Shows(silverTab, buy.silverGrid.parent.gameObject);
            Shows(goldTab, buy.goldGrid.parent.gameObject);
            Button("Silver", buy.transform, buy, nameof(BuyCurrency.SetSilver));
            Button("Gold", buy.transform, buy, nameof(BuyCurrency.SetGold));
            ForwardButton("Close", buy.transform, open.gameObject);
            buy.gameObject.SetActive(false);
            Shows(open, buy.gameObject);
        }
    }
}
