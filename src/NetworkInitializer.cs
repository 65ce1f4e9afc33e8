using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The scene's link between the network duel and the fight: what the local player wears, as sent
/// to the opponent, and the location the match is fought in. Instance is null in a scene without
/// one.
/// </summary>
public class NetworkInitializer : MonoBehaviour
{
    public static NetworkInitializer Instance { get; private set; }

    /// <summary>
    /// The location (a level's scene name) the master client chose for the match.
    /// </summary>
    public string LocationToLoad { get; set; }

    /// <summary>
    /// The level fought in LocationToLoad; null when no level has that scene name.
    /// </summary>
    public Level LevelToLoad
    {
        get
        {
            return GlobalDataKeeper.runtime.levelsDict.Values.OfType<Level>().FirstOrDefault(l => l.sceneName == LocationToLoad);
        }
    }

    /// <summary>
    /// True while a network session against another player runs (not against a bot), so fight
    /// actions are sent to the opponent.
    /// </summary>
    public bool isMultiplayer
    {
        get
        {
            INetworkManager manager = IWService<NetworkService, INetworkManager>.Instance.Manager;
            return manager != null && manager.CurrentSession != null && manager.CurrentSession.IsActiveSession &&
                   !manager.CurrentSession.IsBotSession;
        }
    }

    /// <summary>
    /// The selected profile's worn cloth, helmet, shield and sword, then every bought Shirt, as one
    /// string (SQLSaver.arrayToString); the opponent reads the entries in this order.
    /// </summary>
    public string MyWearedItems
    {
        get
        {
            BaseProfile profile = GlobalDataKeeper.runtime.selectedProfile;
            List<string> wearedTypes = profile.wearedTypes.ToList();
            List<string> items = new List<string>();

            items.Add(profile.itemsWearedNames[wearedTypes.IndexOf("cloth")]);
            items.Add(profile.itemsWearedNames[wearedTypes.IndexOf("helmet")]);
            items.Add(profile.itemsWearedNames[wearedTypes.IndexOf("shield")]);
            items.Add(profile.itemsWearedNames[wearedTypes.IndexOf("sword")]);

            for (int i = 0; i < profile.itemsBought.Length; i++)
            {
                if (profile.itemsBought[i].type == (int)ShopSlot.ItemType.Shirt)
                {
                    items.Add(profile.itemsBoughtNames[i]);
                }
            }

            return SQLSaver.arrayToString(items.ToArray());
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
