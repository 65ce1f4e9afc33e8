using UnityEngine;

namespace Host
{
    /// <summary>
    /// The campaign map's end panels, each open while its map toggle is on: BuyFull when the free
    /// part is finished (its buy button buys the full version through the unlock panel) and TheEnd
    /// at the last level; each closes with its Close button.
    /// </summary>
    public static partial class Scenes
    {
        static void BuildMapEndPanels(MapLevelsPanel mlp, NeedForUnlockPanel unlock)
        {
            GameObject buyFull = Add("BuyFullPanel", mlp.transform);
            Label("Text", buyFull.transform, "The free part of the campaign is won. Buy the full version to go on.");
            Button("Buy", buyFull.transform, unlock, nameof(NeedForUnlockPanel.BuyFullVersion));
            ForwardButton("Close", buyFull.transform, mlp.buyFullToggle.gameObject);
            buyFull.SetActive(false);
            Shows(mlp.buyFullToggle, buyFull);

            GameObject theEnd = Add("TheEndPanel", mlp.transform);
            Label("Text", theEnd.transform, "The End. The lord's champion has fallen, and the campaign is won.");
            ForwardButton("Close", theEnd.transform, mlp.theEnd.gameObject);
            theEnd.SetActive(false);
            Shows(mlp.theEnd, theEnd);
        }
    }
}
