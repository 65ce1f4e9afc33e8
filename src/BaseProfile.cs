using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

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

    /// <summary>
    /// The parts the worn items dress the character in: the cloth's parts, and the helmet, shield
    /// and sword elements; null when nothing of that category is worn.
    /// </summary>
    public PlayerCloth cloth
    {
        get
        {
            BaseItem item = getItemCloth();
            return item != null ? item.cloth : null;
        }
    }

    public CharacterElement helmet
    {
        get
        {
            BaseItem item = getItemHelmet();
            return item != null ? item.helmet : null;
        }
    }

    public CharacterElement shield
    {
        get
        {
            BaseItem item = getItemShield();
            return item != null ? item.shield : null;
        }
    }

    public CharacterElement sword
    {
        get
        {
            BaseItem item = getItemSword();
            return item != null ? item.sword : null;
        }
    }

    /// <summary>
    /// Whether the head is shown with the worn helmet, as for an enemy (BaseEnemy.isHeadOn): looked
    /// up by helmet name in GlobalDataKeeper's helmetHeads table, where a helmet seen for the first
    /// time is entered as showing the head. False when no helmet is worn.
    /// </summary>
    public bool isHead
    {
        get
        {
            if (helmet == null)
            {
                return false;
            }
            if (!GlobalDataKeeper.runtime.helmetHeads.ContainsKey(helmet.name))
            {
                GlobalDataKeeper.runtime.helmetHeads.Add(helmet.name, true);
            }
            return GlobalDataKeeper.runtime.helmetHeads[helmet.name];
        }
    }

    /// <summary>
    /// The character's animation speed: the mean itemSpeed of the worn cloth, helmet, shield and
    /// sword (as a multiplayer bot's speed is the mean of its four items), 1 when none is worn.
    /// </summary>
    public float aSpeed
    {
        get
        {
            BaseItem[] worn = { getItemCloth(), getItemHelmet(), getItemShield(), getItemSword() };
            float sum = 0f;
            int count = 0;
            for (int i = 0; i < worn.Length; i++)
            {
                if (worn[i] != null)
                {
                    sum += worn[i].itemSpeed;
                    count++;
                }
            }
            return count > 0 ? sum / count : 1f;
        }
    }

    /// <summary>
    /// Rough strength score on the enemies' scale (BaseEnemy.GetRating), with the fighter's
    /// values taken from the worn items: armour is the mean of the cloth and helmet multipliers,
    /// the shield gives the shield armour, the sword the attack power, and aSpeed the speed.
    /// </summary>
    public int GetRating()
    {
        float armour = (ItemMultiplyer(getItemCloth()) + ItemMultiplyer(getItemHelmet())) / 2f;
        float shieldArmor = ItemMultiplyer(getItemShield());
        float attackPower = ItemMultiplyer(getItemSword());
        return Mathf.RoundToInt((armour * 2 + shieldArmor + attackPower) / 4f * aSpeed / GameplayController.runtime.maxSpeed);
    }

    static float ItemMultiplyer(BaseItem item)
    {
        return item != null ? item.itemMultiplyer : 0f;
    }

    /// <summary>
    /// Brings the worn items in line with the bought ones: a worn item whose name is not among
    /// itemsBought is taken off, one item is kept a category (the first), and the parallel
    /// arrays itemsWearedNames, itemsWearedMults and wearedTypes are rebuilt from what is left.
    /// </summary>
    public void CheckWearedItems()
    {
        List<BaseItem> worn = new List<BaseItem>();
        if (itemsWeared != null)
        {
            for (int i = 0; i < itemsWeared.Length; i++)
            {
                BaseItem item = itemsWeared[i];
                if (item != null && itemsBought != null && itemsBought.Any(a => a != null && a.itemName == item.itemName)
                    && !worn.Any(a => a.type == item.type))
                {
                    worn.Add(item);
                }
            }
        }
        SetWeared(worn);
    }

    /// <summary>
    /// Puts on each of the new cloths, helmets, shields and swords that is better (a higher
    /// itemMultiplyer) than the one worn in its category, or that fills an empty category.
    /// </summary>
    public void WearBestItems(List<BaseItem> newItems)
    {
        List<BaseItem> worn = new List<BaseItem>();
        if (itemsWeared != null)
        {
            worn.AddRange(itemsWeared.Where(a => a != null));
        }
        for (int i = 0; i < newItems.Count; i++)
        {
            BaseItem item = newItems[i];
            if (item == null || item.type < 1 || item.type > 4)
            {
                continue;
            }
            int index = worn.FindIndex(a => a.type == item.type);
            if (index < 0)
            {
                worn.Add(item);
            }
            else if (item.itemMultiplyer > worn[index].itemMultiplyer)
            {
                worn[index] = item;
            }
        }
        SetWeared(worn);
    }

    /// <summary>
    /// Makes the given items the worn ones, filling the parallel arrays (category names from
    /// Common.itemType).
    /// </summary>
    void SetWeared(List<BaseItem> worn)
    {
        itemsWeared = worn.ToArray();
        itemsWearedNames = new string[worn.Count];
        itemsWearedMults = new int[worn.Count];
        wearedTypes = new string[worn.Count];
        for (int i = 0; i < worn.Count; i++)
        {
            itemsWearedNames[i] = worn[i].itemName;
            itemsWearedMults[i] = worn[i].itemMultiplyer;
            wearedTypes[i] = Common.itemType[worn[i].type];
        }
    }

    #endregion

    #region Abilities

    /// <summary>
    /// The fight's ability buttons (X, Y, Z) and the profile's abilities bound to each, built by
    /// InitAbilityButtonsConfiguration.
    /// </summary>
    [NonSerialized]
    public Dictionary<AbilityButton, List<Ability>> abilityButtonsConfiguration = new Dictionary<AbilityButton, List<Ability>>();

    /// <summary>
    /// Rebuilds abilityButtonsConfiguration from the bought ability items: each ability is put
    /// under every button in its abilityButtons. A1 (an external ability with no button of its
    /// own) gets no entry.
    /// </summary>
    public void InitAbilityButtonsConfiguration()
    {
        abilityButtonsConfiguration = new Dictionary<AbilityButton, List<Ability>>();
        if (itemsBought == null)
        {
            return;
        }
        for (int i = 0; i < itemsBought.Length; i++)
        {
            BaseItem item = itemsBought[i];
            if (item == null || item.type != 6 || item.ability == null)
            {
                continue;
            }
            for (int j = 0; j < item.ability.abilityButtons.Count; j++)
            {
                AbilityButton button = item.ability.abilityButtons[j];
                if (button == AbilityButton.A1)
                {
                    continue;
                }
                if (!abilityButtonsConfiguration.ContainsKey(button))
                {
                    abilityButtonsConfiguration.Add(button, new List<Ability>());
                }
                if (!abilityButtonsConfiguration[button].Contains(item.ability))
                {
                    abilityButtonsConfiguration[button].Add(item.ability);
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Writes a line of what the player did to the log, marked with the profile's name.
    /// </summary>
    public void AddLog(string message)
    {
        Debug.Log("[Profile " + playerName + "] " + message);
    }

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

    /// <summary>
    /// Makes the level with that id the last one played: gameProgress.lastLevel, and the isLast
    /// mark, which moves to its node and the tournaments above it.
    /// </summary>
    public void SetLastLevel(string id)
    {
        gameProgress.lastLevel = id;
        foreach (BaseProgressElement element in levelsProgressDict.Values)
        {
            element.isLast = false;
        }
        BaseProgressElement last = GetProgressElement(id);
        if (last != null)
        {
            last.SetLast(true);
        }
    }

    /// <summary>
    /// Finds the level to play after gameProgress.currentLevel and writes its id to
    /// gameProgress.nextLevel (empty when there is none); the isNext mark moves to its node and the
    /// tournaments above it. An unlocked level not yet passed is looked for first: in the current
    /// level's tournament, then out through the tournaments above it, then from the campaign's
    /// roots (ProgressTournament's searches, a new level before others). Failing that, the next
    /// locked level that is shown is taken, looked for in the same order.
    /// </summary>
    public void FindNextLevel()
    {
        SetNextLevel(FindLevel(false));
    }

    /// <summary>
    /// FindNextLevel with every search run backwards; the result also goes to
    /// gameProgress.nextLevel.
    /// </summary>
    public void FindPrevLevel()
    {
        SetNextLevel(FindLevel(true));
    }

    string FindLevel(bool reverse)
    {
        BaseProgressElement current = GetCurrentLevelProgress();
        ProgressTournament parent = current != null ? current.parent : null;
        // The roots have no parent node; a node holding them lets the tournament searches run on
        // them too.
        ProgressTournament root = new ProgressTournament();
        root.children = levelsProgress;

        string id = string.Empty;
        if (parent != null)
        {
            id = reverse ? parent.GetFirstUnlockedLevelInChildrenReverse(this) : parent.GetFirstUnlockedLevelInChildren(this);
            if (id == string.Empty)
            {
                id = reverse ? parent.GetFirstUnlockedLevelInParentReverse(this) : parent.GetFirstUnlockedLevelInParent(this);
            }
        }
        if (id == string.Empty)
        {
            id = reverse ? root.GetFirstUnlockedLevelInChildrenReverse(this) : root.GetFirstUnlockedLevelInChildren(this);
        }

        if (id == string.Empty && parent != null)
        {
            id = FindLockedLevel(parent, reverse);
            if (id == string.Empty)
            {
                id = reverse ? parent.GetFirstLockedLevelInParentReverse(this) : parent.GetFirstLockedLevelInParent(this);
            }
        }
        if (id == string.Empty)
        {
            id = FindLockedLevel(root, reverse);
        }
        return id;
    }

    /// <summary>
    /// The first locked level that is shown among the tournament's own levels (not the current
    /// one), else in its unlocked subtournaments.
    /// </summary>
    string FindLockedLevel(ProgressTournament tournament, bool reverse)
    {
        BaseProgressElement current = GetCurrentLevelProgress();
        int count = tournament.children.Count;
        for (int i = 0; i < count; i++)
        {
            BaseProgressElement child = tournament.children[reverse ? count - 1 - i : i];
            if (child is ProgressLevel && child != current && !child.unlocked && !child.hiddenWhenLocked)
            {
                return child.id;
            }
        }
        return reverse ? tournament.GetFirstLockedLevelInChildrenReverse(this) : tournament.GetFirstLockedLevelInChildren(this);
    }

    void SetNextLevel(string id)
    {
        gameProgress.nextLevel = id;
        foreach (BaseProgressElement element in levelsProgressDict.Values)
        {
            element.isNext = false;
        }
        BaseProgressElement next = GetProgressElement(id);
        if (next != null)
        {
            next.SetNext(true);
        }
    }

    /// <summary>
    /// Whether the tournament with that id still has a level to play: an unlocked level not yet
    /// passed, in it or in one of its unlocked subtournaments.
    /// </summary>
    public bool TournamentHasUnlockedLevels(string id)
    {
        ProgressTournament tournament = GetProgressElement(id) as ProgressTournament;
        return tournament != null && HasUnlockedLevels(tournament);
    }

    static bool HasUnlockedLevels(ProgressTournament tournament)
    {
        for (int i = 0; i < tournament.children.Count; i++)
        {
            BaseProgressElement child = tournament.children[i];
            if (child is ProgressLevel && child.unlocked && !child.passed)
            {
                return true;
            }
            if (child is ProgressTournament && child.unlocked && HasUnlockedLevels((ProgressTournament)child))
            {
                return true;
            }
        }
        return false;
    }

    #endregion
}
