using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The after-fight window of a lost fight. Fill (WinWIndow) runs as for a win; the loss is counted
/// here instead, and the prizes are the lose prizes.
/// </summary>
public class LooseWindow : WinWIndow
{
    /// <summary>
    /// Statistics are counted only for fights started from the menu: the loss on the profile, on
    /// the level and each ancestor, and on each worn item and bought ability. The prizes are the
    /// controller's lose prizes.
    /// </summary>
    public override void GetPrizes()
    {
        prizes = new List<Prize>();
        if (GlobalDataKeeper.runtime.gameStartedFromMenu)
        {
            BaseProfile profile = GlobalDataKeeper.runtime.selectedProfile;
            profile.gameProgress.looseFightsCount++;
            if (ML_SavedInfoHelper.runtime.level != null)
            {
                BaseProgressElement bpe = profile.GetProgressElement(ML_SavedInfoHelper.runtime.level.id);
                while (bpe != null)
                {
                    bpe.stats.looses++;
                    bpe.lastFightStats.fightStatus = "LOOSE";
                    bpe.CheckAverage();
                    bpe = bpe.parent;
                }
            }
            for (int i = 0; i < profile.itemsWeared.Length; i++)
            {
                ItemInfo weared = profile.shopInfo.FirstOrDefault(a => a.itemName == profile.itemsWeared[i].itemName);
                if (weared != null)
                {
                    weared.looseAndInterruptedFights++;
                }
            }
            for (int i = 0; i < profile.itemsBought.Length; i++)
            {
                BaseItem bought = profile.itemsBought[i];
                if (bought != null && bought.type == 6)
                {
                    ItemInfo boughtInfo = profile.shopInfo.FirstOrDefault(a => a.itemName == bought.itemName);
                    if (boughtInfo != null)
                    {
                        boughtInfo.looseAndInterruptedFights++;
                    }
                }
            }
        }
        prizes.AddRange(GameplayController.runtime.loosePrizes);
    }
}
