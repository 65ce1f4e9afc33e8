using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Brings downloaded profiles in line with this build's config and stores them.
/// </summary>
public static class DatabaseCheck
{
    /// <summary>
    /// For every profile: drops bought and worn items the catalogue no longer has (with their
    /// types and multiplyers), syncs the progress tree with the campaign, then writes all profiles
    /// to the profile base.
    /// </summary>
    public static void CheckProfiles()
    {
        List<BaseItem> items = GlobalDataKeeper.runtime.items;
        foreach (BaseProfile profile in GlobalDataKeeper.runtime.players)
        {
            List<int> bought = KnownIndices(profile.itemsBoughtNames, items);
            profile.itemsBoughtNames = Pick(profile.itemsBoughtNames, bought);
            profile.itemsBoughtTypes = Pick(profile.itemsBoughtTypes, bought);
            profile.itemsBoughtMults = Pick(profile.itemsBoughtMults, bought);
            profile.itemsBought = profile.itemsBoughtNames.Select(n => items.First(a => a.itemName == n)).ToArray();

            List<int> weared = KnownIndices(profile.itemsWearedNames, items);
            profile.itemsWearedNames = Pick(profile.itemsWearedNames, weared);
            profile.itemsWearedMults = Pick(profile.itemsWearedMults, weared);
            profile.wearedTypes = Pick(profile.wearedTypes, weared);
            profile.itemsWeared = profile.itemsWearedNames.Select(n => items.First(a => a.itemName == n)).ToArray();

            profile.CheckGameProgress();
        }

        SQLSaver.OpenDB(SQLSaver.DBPath_player);
        GlobalDataKeeper.runtime.SavePlayers();
        SQLSaver.CloseDB();
    }

    static List<int> KnownIndices(string[] names, List<BaseItem> items)
    {
        List<int> known = new List<int>();
        if (names == null)
        {
            return known;
        }
        for (int i = 0; i < names.Length; i++)
        {
            if (items.Any(a => a.itemName == names[i]))
            {
                known.Add(i);
            }
        }
        return known;
    }

    /// <summary>
    /// The entries of a parallel array at the kept indices (an index past its end is skipped).
    /// </summary>
    static T[] Pick<T>(T[] array, List<int> indices)
    {
        if (array == null)
        {
            return new T[0];
        }
        return indices.Where(i => i < array.Length).Select(i => array[i]).ToArray();
    }
}
