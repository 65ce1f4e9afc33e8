using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A player's profile: name and account, money and potions, the items bought and worn, shop
/// statistics and the progress through the campaign. The item arrays run in parallel: index i of
/// itemsBought, itemsBoughtNames, itemsBoughtTypes and itemsBoughtMults tells of the same item, and
/// likewise itemsWeared, itemsWearedNames, itemsWearedMults and wearedTypes (one worn item per
/// category name: "cloth", "helmet", "shield", "sword").
/// </summary>
[Serializable]
public class BaseProfile
{
    /// <summary>
    /// Where the player is in the campaign (level ids) and the fight counters.
    /// </summary>
    [Serializable]
    public class GameProgress
    {
        public string currentLevel = string.Empty;
        public string lastLevel = string.Empty;
        public string nextLevel = string.Empty;

        public int winFirstCount;
        public int winSecFightsCount;
        public int looseFightsCount;
        public int exitFightsCount;

        public GameProgress()
        {
        }

        public GameProgress(GameProgress progress)
        {
            currentLevel = progress.currentLevel;
            lastLevel = progress.lastLevel;
            nextLevel = progress.nextLevel;
            winFirstCount = progress.winFirstCount;
            winSecFightsCount = progress.winSecFightsCount;
            looseFightsCount = progress.looseFightsCount;
            exitFightsCount = progress.exitFightsCount;
        }
    }

    /// <summary>
    /// How the menu panels open for this profile.
    /// </summary>
    [Serializable]
    public class MenuPanelsInfo
    {
        /// <summary>
        /// Entering the map opens the levels list to pick a level; when off, the map returns to
        /// the root menu.
        /// </summary>
        public bool levelsListSelectLevel = true;

        public MenuPanelsInfo()
        {
        }

        public MenuPanelsInfo(MenuPanelsInfo info)
        {
            levelsListSelectLevel = info.levelsListSelectLevel;
        }
    }

    public string playerName = string.Empty;
    public string playerPassword = string.Empty;
    public bool IsRegistered { get; set; }
    public bool LoginScreenShownAtLeastOnce { get; set; }
    public DateTime LastFreeCoinsPickupDate { get; set; }
    /// <summary>
    /// How many times the profile was chosen.
    /// </summary>
    public int runCount;

    public int silverCount;
    public int goldCount;
    public int medalsCount;
    public int realCount;
    public int healthPotions;
    public int energyPotions;

    public bool fullVersionBought;
    public bool liteVersionFinished;
    /// <summary>
    /// Set when a level that ends the game is won; the map shows the end once and clears it.
    /// </summary>
    public bool theEnd;

    public BaseItem[] itemsBought = new BaseItem[0];
    public string[] itemsBoughtNames = new string[0];
    public int[] itemsBoughtTypes = new int[0];
    public int[] itemsBoughtMults = new int[0];

    public BaseItem[] itemsWeared = new BaseItem[0];
    public string[] itemsWearedNames = new string[0];
    public int[] itemsWearedMults = new int[0];
    public string[] wearedTypes = new string[0];

    /// <summary>
    /// Names of the items not yet looked at in the inventory, and in the shop.
    /// </summary>
    public List<string> newInventoryItems = new List<string>();
    public List<string> newShopItems = new List<string>();

    public List<ItemInfo> shopInfo = new List<ItemInfo>();

    /// <summary>
    /// Whether the character is drawn as a head only, without the cloth's other parts.
    /// </summary>
    public bool isHeadOnly;

    public GameProgress gameProgress = new GameProgress();
    public MenuPanelsInfo mpi = new MenuPanelsInfo();

    /// <summary>
    /// The roots of the progress tree, one for each root of the campaign (GlobalDataKeeper's
    /// levelsRoot); levelsProgressDict finds any node of the tree by its level id.
    /// </summary>
    public List<BaseProgressElement> levelsProgress = new List<BaseProgressElement>();
    [NonSerialized]
    public Dictionary<string, BaseProgressElement> levelsProgressDict = new Dictionary<string, BaseProgressElement>();

    /// <summary>
    /// Called back by whoever shows the selected profile's progress.
    /// </summary>
    [NonSerialized]
    public Action onChangeProgress;

    public BaseProfile()
    {
    }

    /// <summary>
    /// A copy that shares nothing changeable with the source: own arrays and lists, its own
    /// progress tree (re-linked and indexed). The catalogue items themselves are shared.
    /// </summary>
    public BaseProfile(BaseProfile profile)
    {
        playerName = profile.playerName;
        playerPassword = profile.playerPassword;
        IsRegistered = profile.IsRegistered;
        LoginScreenShownAtLeastOnce = profile.LoginScreenShownAtLeastOnce;
        LastFreeCoinsPickupDate = profile.LastFreeCoinsPickupDate;
        runCount = profile.runCount;

        silverCount = profile.silverCount;
        goldCount = profile.goldCount;
        medalsCount = profile.medalsCount;
        realCount = profile.realCount;
        healthPotions = profile.healthPotions;
        energyPotions = profile.energyPotions;

        fullVersionBought = profile.fullVersionBought;
        liteVersionFinished = profile.liteVersionFinished;
        theEnd = profile.theEnd;

        itemsBought = CopyArray(profile.itemsBought);
        itemsBoughtNames = CopyArray(profile.itemsBoughtNames);
        itemsBoughtTypes = CopyArray(profile.itemsBoughtTypes);
        itemsBoughtMults = CopyArray(profile.itemsBoughtMults);
        itemsWeared = CopyArray(profile.itemsWeared);
        itemsWearedNames = CopyArray(profile.itemsWearedNames);
        itemsWearedMults = CopyArray(profile.itemsWearedMults);
        wearedTypes = CopyArray(profile.wearedTypes);

        newInventoryItems = new List<string>(profile.newInventoryItems);
        newShopItems = new List<string>(profile.newShopItems);

        shopInfo = new List<ItemInfo>();
        for (int i = 0; i < profile.shopInfo.Count; i++)
        {
            ItemInfo info = profile.shopInfo[i];
            ItemInfo copy = new ItemInfo();
            copy.itemName = info.itemName;
            copy.boughtTime = info.boughtTime;
            copy.unlockType = info.unlockType;
            copy.attemptsToBuy = info.attemptsToBuy;
            copy.numberOfPurchases = info.numberOfPurchases;
            copy.usedInFights = info.usedInFights;
            copy.winFights = info.winFights;
            copy.looseAndInterruptedFights = info.looseAndInterruptedFights;
            shopInfo.Add(copy);
        }

        isHeadOnly = profile.isHeadOnly;
        gameProgress = new GameProgress(profile.gameProgress);
        mpi = new MenuPanelsInfo(profile.mpi);

        levelsProgress = new List<BaseProgressElement>();
        for (int i = 0; i < profile.levelsProgress.Count; i++)
        {
            BaseProgressElement element = profile.levelsProgress[i];
            if (element is ProgressTournament)
            {
                levelsProgress.Add(new ProgressTournament((ProgressTournament)element));
            }
            else if (element is ProgressLevel)
            {
                levelsProgress.Add(new ProgressLevel((ProgressLevel)element));
            }
        }
        IndexProgress();
    }

    static T[] CopyArray<T>(T[] source)
    {
        return source == null ? null : (T[])source.Clone();
    }

    #region Worn items

    /// <summary>
    /// The worn item of each category (by item type: 1 cloth, 2 helmet, 3 shield, 4 sword), or
    /// null when none is worn.
    /// </summary>
    public BaseItem getItemCloth()
    {
        return GetWearedItem(1);
    }

    public BaseItem getItemHelmet()
    {
        return GetWearedItem(2);
    }

    public BaseItem getItemShield()
    {
        return GetWearedItem(3);
    }

    public BaseItem getItemSword()
    {
        return GetWearedItem(4);
    }

    BaseItem GetWearedItem(int type)
    {
        if (itemsWeared == null)
        {
            return null;
        }
        return itemsWeared.FirstOrDefault(a => a != null && a.type == type);
    }

    #endregion

    #region Progress

    /// <summary>
    /// The progress node of the level or tournament with that id, or null when the profile has
    /// none.
    /// </summary>
    public BaseProgressElement GetProgressElement(string id)
    {
        BaseProgressElement element;
        if (id != null && levelsProgressDict.TryGetValue(id, out element))
        {
            return element;
        }
        return null;
    }

    /// <summary>
    /// The progress node of gameProgress.currentLevel.
    /// </summary>
    public BaseProgressElement GetCurrentLevelProgress()
    {
        return GetProgressElement(gameProgress.currentLevel);
    }

    /// <summary>
    /// Brings the progress tree in line with the campaign (GlobalDataKeeper's levelsRoot): every
    /// level and tournament gets a node, kept from the old tree when it has one (a new node is
    /// unlocked unless its structure is locked, and new as its structure says), nodes of levels no
    /// longer in the campaign are dropped, and each node takes its structure's hide-when-locked flag.
    /// </summary>
    public void CheckGameProgress()
    {
        Dictionary<string, BaseProgressElement> old = new Dictionary<string, BaseProgressElement>();
        if (levelsProgress == null)
        {
            levelsProgress = new List<BaseProgressElement>();
        }
        CollectProgress(levelsProgress, old);

        List<BaseLevelStructure> roots = GlobalDataKeeper.runtime.levelsRoot;
        levelsProgress = new List<BaseProgressElement>();
        for (int i = 0; i < roots.Count; i++)
        {
            levelsProgress.Add(SyncProgress(roots[i], old, null));
        }
        IndexProgress();
    }

    static void CollectProgress(List<BaseProgressElement> elements, Dictionary<string, BaseProgressElement> found)
    {
        for (int i = 0; i < elements.Count; i++)
        {
            if (elements[i] == null || elements[i].id == null)
            {
                continue;
            }
            found[elements[i].id] = elements[i];
            if (elements[i] is ProgressTournament)
            {
                CollectProgress(((ProgressTournament)elements[i]).children, found);
            }
        }
    }

    static BaseProgressElement SyncProgress(BaseLevelStructure structure, Dictionary<string, BaseProgressElement> old, ProgressTournament parent)
    {
        Tournament tournament = structure as Tournament;
        BaseProgressElement existing;
        old.TryGetValue(structure.id, out existing);

        BaseProgressElement element;
        if (tournament != null)
        {
            ProgressTournament progress = existing as ProgressTournament ?? new ProgressTournament();
            progress.children = new List<BaseProgressElement>();
            for (int i = 0; i < tournament.children.Count; i++)
            {
                progress.children.Add(SyncProgress(tournament.children[i], old, progress));
            }
            element = progress;
        }
        else
        {
            element = existing as ProgressLevel ?? new ProgressLevel();
        }

        if (element != existing)
        {
            element.id = structure.id;
            element.unlocked = !structure.locked;
            element.isNew = structure.isNew;
        }
        element.hiddenWhenLocked = structure.hideWhenLocked;
        element.parent = parent;
        return element;
    }

    /// <summary>
    /// Sets the parent links of the tree (they are not serialized) and rebuilds
    /// levelsProgressDict.
    /// </summary>
    void IndexProgress()
    {
        levelsProgressDict = new Dictionary<string, BaseProgressElement>();
        for (int i = 0; i < levelsProgress.Count; i++)
        {
            IndexProgress(levelsProgress[i], null);
        }
    }

    void IndexProgress(BaseProgressElement element, ProgressTournament parent)
    {
        element.parent = parent;
        levelsProgressDict[element.id] = element;
        ProgressTournament tournament = element as ProgressTournament;
        if (tournament != null)
        {
            for (int i = 0; i < tournament.children.Count; i++)
            {
                IndexProgress(tournament.children[i], tournament);
            }
        }
    }

    #endregion
}
