/*
 * Checks buying in the shop end to end. A purchase takes its price from the silver shown in two
 * places and marks the row bought. A purchase the silver cannot cover shows a message and changes
 * nothing. After a restart, the balance and the bought flag remain.
 */
using System.Text.RegularExpressions;
using Xunit;

public class ShopTests
{
    const string Shop = "UI Root/Menu/Shop/";

    /// <summary>The shop's row of the item shown by that name (rows are named by their place in the shop's list).</summary>
    static string Row(string itemName)
    {
        // Captures the number of the row whose itemName label matches and turns it into that row's
        // path prefix.
        Match m = Regex.Match(Host.Shell.Screen(), Regex.Escape(Shop) + @"Goods/Grid/(\d+)/itemName: """ + Regex.Escape(itemName) + @"""");
        Assert.True(m.Success, itemName + " is not in the shop");
        return Shop + "Goods/Grid/" + m.Groups[1].Value + "/";
    }

    [Fact]
    public void ABoughtItemCostsItsSilverAndIsKeptAfterARestartAndShortMoneyShowsTheMessage()
    {
        var run = new GameRun().Start();
        run.Do("wait 3", "click Canvas/ProfileStats/ShopButton", "click " + Shop + "Categories/Cloth");
        run.Do("click " + Row("Chain Mail") + "buyButton", "wait 1");
        string screen = Host.Shell.Screen();
        // From 1000, Chain Mail leaves 200, shown both in the profile bar and in the shop's own
        // panel.
        Assert.Contains("Canvas/ProfileStats/Silver: \"200\"", screen);
        Assert.Contains(Shop + "ProfileInfo/Silver: \"200\"", screen);
        Assert.Contains(Row("Chain Mail") + "isBought", screen);

        // 200 silver left: the iron helmet (500) is out of reach.
        run.Do("click " + Shop + "Categories/Helmets");
        run.Do("click " + Row("Iron Helmet") + "buyButton", "wait 1");
        screen = Host.Shell.Screen();
        Assert.Contains("Canvas/NotEnoughMoneyMessage/Text", screen);
        Assert.Contains("Canvas/ProfileStats/Silver: \"200\"", screen);
        Assert.DoesNotContain(Row("Iron Helmet") + "isBought", screen);
        run.Do("click Canvas/NotEnoughMoneyMessage/CloseButton");
        Assert.DoesNotContain("Canvas/NotEnoughMoneyMessage", Host.Shell.Screen());

        run.Start();
        run.Do("wait 3", "click UI Root/Menu/Play/Shop", "click " + Shop + "Categories/Cloth");
        screen = Host.Shell.Screen();
        Assert.Contains("Canvas/ProfileStats/Silver: \"200\"", screen);
        Assert.Contains(Row("Chain Mail") + "isBought", screen);
        // A bought row no longer shows a buy button.
        Assert.DoesNotContain(Row("Chain Mail") + "buyButton", screen);
    }
}
