/*
 * Sets up a local bot opponent in place of a networked one and carries the session to battle
 * start. BeginState drops the network connection and, after 5 to 6 seconds, swaps the PvP fighter
 * rig for the PvE rig and loads the player's character. That load event builds the bot: its AI
 * profile is picked by a randomized difficulty, and its gear comes from another user's stored PvP
 * data or, if that request fails, from randomly split rating budgets. Once the enemy character
 * loads, the two difficulty scores are averaged into the gameplay rating and Ready schedules
 * ToBattleStart, which pays the duel price and starts the fight.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BotBattleReadyState : INetworkSessionState, IBattleReadyState
{
	#region Public properties

	public System.Action<INetworkSessionState> OnSessionUpdate { get; set; }
	public int SessionType { get { return (int)NetworkSession.SessionType.BotBattleReady; } }
	public bool IsMeReady { get; private set; }
	public bool IsInfoSet { get; private set; }
	#endregion

	#region Const

	/// <summary>
	/// Bounds of the opponent equipment rating window, as multiples of the local player's own
	/// equipment rating, applied before the arena scaling in GenerateBotEquipment.
	/// </summary>
	private const float MaxOpponentEquipmentRatingModifier = 1.25f;
	private const float MinOpponentEquipmentRatingModifier = 0.9f;

	/// <summary>
	/// Half-width of the random spread around the stored arena rating in RandomizeBotAI, and also
	/// the offset subtracted inside its prize adjustment.
	/// </summary>
	private const float DifficultyRatingRange = 30f;

	#endregion

	#region Private fields

	/// <summary>
	/// Difficulty scores on a 0 to 100 scale, set by RandomizeBotAI and GenerateBotEquipment and
	/// averaged in OnEnemyCharacterLoaded, so both must be set before the enemy character finishes
	/// loading.
	/// </summary>
	private float m_randomizedBotAIDifficulty;
	private float m_randomizedBotEquipmentDifficulty;
	private NetworkSession networkSession;
	#endregion

	#region INetwork Session State

	/// <summary>
	/// Resets both flags so listeners see a fresh state, then leaves the network session; the
	/// fighter swap runs 5 to 6 seconds later from the coroutine runner, so BeginState returns
	/// without waiting on it.
	/// </summary>
	public void BeginState(NetworkSession networkSession)
	{
		this.networkSession = networkSession;
		IsMeReady = false;
		IsInfoSet = false;
 		networkSession.NetworkManager.Disconnect();

		CoroutineRunner.Instance.ExecuteAfterDelay(() => ChangeToPvEFighters(), Random.Range(5f, 6f));
	}

	public void EndState()
	{

	}

	public string GetDescription()
	{
		return "BotBattleReadyState";
	}

	#endregion

	#region IBattleReadyState implementation

	/// <summary>
	/// Marks the local side ready, notifies listeners, then enters battle start after a random 0.5
	/// to 1 second. Besides the interface, OnEnemyCharacterLoaded calls this once the bot is fully
	/// built.
	/// </summary>
	public void Ready()
	{
		IsMeReady = true;
		OnSessionUpdate.SafeInvoke(this);
		CoroutineRunner.Instance.ExecuteAfterDelay(() => ToBattleStart(), Random.Range(0.5f, 1f));
	}

	/// <summary>
	/// No state changes here; listeners are only told to refresh.
	/// </summary>
	public void AcceptGame()
	{
		OnSessionUpdate.SafeInvoke(this);
	}

	#endregion

	/// <summary>
	/// Unhides the fighters hidden in ChangeToPvEFighters before moving the session on, then
	/// deducts the duel price and starts the fight UI and gameplay.
	/// </summary>
	private void ToBattleStart()
	{
		GameplayController.runtime.fighters.Unhide();
        networkSession.ToBattleStartState();
        PayForCurrentDuel();
        PvPPanel.runtime.EnterFight();
        FightTestEditor.runtime.StartGP();
    }

	/// <summary>
	/// Replaces the PvP fighter pair with the PvE pair, placing it at the PvP pair's position and
	/// rotation and making it GameplayController's active fighters. The load handler is attached
	/// before StartLoading, so the event is caught even if loading completes inside that call; the
	/// handler continues the bot setup. The fighters stay hidden until ToBattleStart.
	/// </summary>
	private void ChangeToPvEFighters()
	{
		GamePlayFighters pvpFighters = PvPPanel.runtime.pvp_fighters;
		GamePlayFighters pveFigthers = PvPPanel.runtime.pve_fighters;

		pvpFighters.fighter1.character.DeleteCharacter();
		pvpFighters.gameObject.SetActive(false);
		pveFigthers.gameObject.SetActive(true);

		pveFigthers.profileFighter.GetComponent<CharacterLoader>().profile = GlobalDataKeeper.runtime.selectedProfile;
		CharacterLoader profileLoader = pveFigthers.profileFighter.GetComponent<CharacterLoader>();
		profileLoader.EventCharacterLoaded += OnProfileCharacterLoaded;
		profileLoader.StartLoading();

		GameplayController.runtime.fighters = pveFigthers;
		GameplayController.runtime.fighters.transform.position = pvpFighters.transform.position;
		GameplayController.runtime.fighters.transform.rotation = pvpFighters.transform.rotation;
		GameplayController.runtime.isPvP = true;

		// The displayed name drops the username suffix, the same form used for the bot name built
		// from remote data.
		GameplayController.runtime.fighters.profileFighter.Name = GlobalDataKeeper.GetUsernameWithoutSuffix(GlobalDataKeeper.runtime.selectedProfile.playerName);
		GameplayController.runtime.fighters.Hide();

		if (GlobalDataKeeper.runtime.dcpPlay != null)
		{
			GlobalDataKeeper.runtime.dcpPlay.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Unsubscribes first so a later load of the profile fighter does not generate another bot,
	/// then sets the player model at x -0.55 facing -90 degrees about Y before building the
	/// opponent.
	/// </summary>
	private void OnProfileCharacterLoaded(CharacterLoader loader)
	{
		PvPPanel.runtime.pve_fighters.profileFighter.GetComponent<CharacterLoader>().EventCharacterLoaded -= OnProfileCharacterLoaded;
		loader.transform.localPosition = new Vector3(-0.55f, 0f, 0f);
		loader.transform.localRotation = Quaternion.Euler(0, -90f, 0);

		GenerateBotCharacter();
	}

    /// <summary>
    /// The AI profile is chosen before the equipment because SetBotEquipment writes the appearance
    /// and stats onto that chosen enemy.
    /// </summary>
    private void GenerateBotCharacter()
    {
        CharacterLoader enemyLoader = PvPPanel.runtime.pve_fighters.enemyFighter.GetComponent<CharacterLoader>();
        BaseEnemy enemy = RandomizeBotAI();
        enemyLoader.enemy = enemy;

        GenerateBotEquipment(enemy, enemyLoader);
    }

	/// <summary>
	/// Averages the two difficulty scores, for example AI 70 and equipment 50 give a bot rating of
	/// 60, then unsubscribes and calls Ready, which is what moves on toward battle start.
	/// </summary>
	private void OnEnemyCharacterLoaded(CharacterLoader loader)
	{
		GameplayController.runtime.CurrentBotDifficultyRating = (m_randomizedBotAIDifficulty + m_randomizedBotEquipmentDifficulty) / 2f;

		PvPPanel.runtime.pve_fighters.enemyFighter.GetComponent<CharacterLoader>().EventCharacterLoaded -= OnEnemyCharacterLoaded;
		Ready();
	}

    /// <summary>
    /// Deducts each Silver or Gold entry of the active tournament's price from the selected
    /// profile; other price types are left untouched. The profile is saved locally first, then to
    /// the cloud only for registered profiles, where a failure is only logged and the duel still
    /// proceeds.
    /// </summary>
    private void PayForCurrentDuel()
    {
        var duel = IWService<TournamentsService, ITournamentsManager>.Instance.Manager.ActiveTournament;
        foreach (var price in duel.Price)
        {
            switch (price.Key)
            {
                case TournamentInfo.PriceType.Silver:
                    GlobalDataKeeper.runtime.selectedProfile.silverCount -= price.Value;
                    break;
                case TournamentInfo.PriceType.Gold:
                    GlobalDataKeeper.runtime.selectedProfile.goldCount -= price.Value;
                    break;
            }
        }
        
        // Save new profile stats
        GlobalDataKeeper.runtime.SaveSelectedInventory();
        if (GlobalDataKeeper.runtime.selectedProfile.IsRegistered)
        {
            IWService<UserSessionService, IUserSessionManager>.Instance.Manager.SaveUserProgress(null, (string error) =>
            {
                Debug.LogError("Failed to save user progress in cloud. Reason: " + error);
            });
        }

        // Refreshes the stats display after the currency change.
        UIProfileStatsController.runtime.UpdateStats();
    }

    /// <summary>
    /// Picks the bot whose multiplayerBotDifficulty is closest to a target rating. Example: stored
    /// arena rating 50, random draw 60 and prize rating 0.6 give 60 + (-30 + 60) / 3 = 70; a prize
    /// rating of 0 would lower the draw by 10 instead. Both steps clamp to 0 to 100, and ties keep
    /// the earlier enemy in the list because the comparison is strict.
    /// </summary>
    private BaseEnemy RandomizeBotAI()
    {
        List<BaseEnemy> enemies = GlobalDataKeeper.runtime.enemies.FindAll(e => e.isMultiplayerBot);

        if (enemies.Count == 0)
        {
            // An empty bot list stops the whole setup here, before any equipment or loading is
            // started.
            throw new System.Exception("No enemies were specified as multiplayer bot. Please do so in Enemy Editor.");
        }

        float localPlayerArenaMedian;
        // A missing stored arena rating counts as 0, so the draw of -30 to 30 is clamped into 0 to
        // 30.
        localPlayerArenaMedian = SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("localPlayer_arenaDifficultyRating", out localPlayerArenaMedian) ? localPlayerArenaMedian : 0f;

        float aiRating = Mathf.Clamp(Random.Range(localPlayerArenaMedian - DifficultyRatingRange, localPlayerArenaMedian + DifficultyRatingRange), 0f, 100f);

        TournamentInfo tournamentInfo = IWService<TournamentsService, ITournamentsManager>.Instance.Manager.ActiveTournament;
        float prizeRatio = IWService<TournamentsService, ITournamentsManager>.Instance.Manager.GetTournamentPrizeRating(tournamentInfo);
        aiRating = Mathf.Clamp(aiRating + (-1 * DifficultyRatingRange + prizeRatio * 100) / 3, 0f, 100f);

        m_randomizedBotAIDifficulty = aiRating;

        float minDeltaDifficulty = float.MaxValue;
        BaseEnemy botEnemy = null;
        foreach (BaseEnemy enemy in enemies)
        {
            float deltaRating = Mathf.Abs(aiRating - enemy.multiplayerBotDifficulty);
            if (deltaRating < minDeltaDifficulty)
            {
                minDeltaDifficulty = deltaRating;
                botEnemy = enemy;
            }
        }

        return botEnemy;
    }

    /// <summary>
    /// Builds the opponent's gear around a rating window scaled from the player's current equipment
    /// rating. Example: player rating 100 and arena rating 50 give a factor of Lerp(0.95, 1.20,
    /// 0.5) = 1.075, so the window runs from 96.75 to 134.375. Both the remote-data branch and the
    /// fallback branch then set the equipment, hook the enemy load event, start loading one second
    /// later, set IsInfoSet and notify listeners.
    /// </summary>
    private void GenerateBotEquipment(BaseEnemy enemy, CharacterLoader enemyLoader)
    {
        float localPlayerCurrentEquipmentRating = GamePlayMath.GetCurrentSelectedPlayerEquipmentRating();

        float localPlayerArenaMedian;
		localPlayerArenaMedian = SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("localPlayer_arenaDifficultyRating", out localPlayerArenaMedian) ? localPlayerArenaMedian : 0f;

        // Mathf.Lerp clamps its third argument to 0 to 1, so arena ratings outside 0 to 100 use
        // the end factors 0.95 or 1.20.
        float minEquipmentRating = localPlayerCurrentEquipmentRating * MinOpponentEquipmentRatingModifier * Mathf.Lerp(0.95f, 1.20f, localPlayerArenaMedian/100f);
        float maxEquipmentRating = localPlayerCurrentEquipmentRating * MaxOpponentEquipmentRatingModifier * Mathf.Lerp(0.95f, 1.20f, localPlayerArenaMedian / 100f);

        TryGetBotInfoFromUserPvPData(minEquipmentRating, maxEquipmentRating,
            (name, avatarURL, isPremiumAccount, equipment) =>
            {
                EnemyFighter enemyFighter = PvPPanel.runtime.pve_fighters.enemyFighter;
                enemyFighter.Name = GlobalDataKeeper.GetUsernameWithoutSuffix(name);
                enemyFighter.FacebookAvatarURL = avatarURL;
                enemyFighter.IsPremiumAccount = isPremiumAccount;

                StatisticsController.Instance.SavePvPOpponentName(name);

                BaseItem pack;
                string packName;
                // A missing pack slot falls back to the item with id "baseset", while sword and
                // shield ids are read from the equipment dictionary directly.
                if (equipment.TryGetValue(ItemType.Pack, out packName))
                {
                    pack = GlobalDataKeeper.runtime.items.FirstOrDefault(i => i.id == packName);
                }
                else
                {
                    pack = GlobalDataKeeper.runtime.items.FirstOrDefault(i => i.id == "baseset");
                }
                
                BaseItem sword = GlobalDataKeeper.runtime.items.FirstOrDefault(i =>
                    i.id == equipment[ItemType.Sword]);

                BaseItem shield = GlobalDataKeeper.runtime.items.FirstOrDefault(i =>
                    i.id == equipment[ItemType.Shield]);

                float itemRating = GamePlayMath.GetItemRating(pack) + GamePlayMath.GetItemRating(sword) + GamePlayMath.GetItemRating(shield);

                // Places the real gear's total rating within the window as 0 to 100; with the
                // window above, a total of about 115.6 scores 50, and totals outside the window
                // clamp to 0 or 100.
                m_randomizedBotEquipmentDifficulty = Mathf.Clamp((itemRating - minEquipmentRating) / (maxEquipmentRating - minEquipmentRating) * 100, 0, 100);

                SetBotEquipment(enemy, pack, sword, shield);

                // Subscribing before the delayed StartLoading ensures OnEnemyCharacterLoaded sees
                // the load.
                enemyLoader.EventCharacterLoaded += OnEnemyCharacterLoaded;
                CoroutineRunner.Instance.ExecuteAfterDelay(enemyLoader.StartLoading, 1.0f);

                IsInfoSet = true;
                OnSessionUpdate.SafeInvoke(this);
            },
            (error) =>
            {
                EnemyFighter enemyFighter = PvPPanel.runtime.pve_fighters.enemyFighter;
                // With no remote data, the bot gets a generated Knight name, no avatar and a
                // non-premium account.
                enemyFighter.Name = GlobalDataKeeper.GetUsernameWithGeneratedSuffix("Knight");
                enemyFighter.FacebookAvatarURL = string.Empty;
                enemyFighter.IsPremiumAccount = false;
                
                float randomEquipmentRating = Random.Range(minEquipmentRating, maxEquipmentRating);
                // Left unclamped because the random rating already lies inside the window, so the
                // score falls in 0 to 100.
                m_randomizedBotEquipmentDifficulty = ((randomEquipmentRating - minEquipmentRating) / (maxEquipmentRating - minEquipmentRating)) * 100;

                // Splits the drawn rating into slot budgets: pack 35 to 40 percent, sword 20 to 30
                // percent, and the shield gets the remainder, 30 to 45 percent. Example: 120 gives
                // a pack of 42 to 48 and a sword of 24 to 36, with the shield taking the rest.
                float packEquipmentRating = Random.Range(randomEquipmentRating * 0.35f, randomEquipmentRating * 0.4f);
                float swordEquipmentrating = Random.Range(randomEquipmentRating * 0.2f, randomEquipmentRating * 0.3f);
                float shieldEquipmentRating = randomEquipmentRating - packEquipmentRating - swordEquipmentrating;

                // Each item is looked up with its own slot's budget.
                BaseItem pack = GamePlayMath.GetItemWithClosestRating(ItemType.Pack, packEquipmentRating);
                BaseItem sword = GamePlayMath.GetItemWithClosestRating(ItemType.Sword, swordEquipmentrating);
                BaseItem shield = GamePlayMath.GetItemWithClosestRating(ItemType.Shield, shieldEquipmentRating);

                SetBotEquipment(enemy, pack, sword, shield);

                enemyLoader.EventCharacterLoaded += OnEnemyCharacterLoaded;
                CoroutineRunner.Instance.ExecuteAfterDelay(enemyLoader.StartLoading, 1.0f);

                IsInfoSet = true;
                OnSessionUpdate.SafeInvoke(this);
            });
    }

    /// <summary>
    /// Asks the data storage custom action for one stored user's PvP data within the rating window,
    /// sending the local name, the Facebook id (an empty string when none is stored) and the names
    /// already played. It hands the name, avatar URL, premium flag and equipment ids to onSuccess;
    /// any error goes to onFail.
    /// </summary>
    private void TryGetBotInfoFromUserPvPData(float minRating, float maxRating,
        System.Action<string, string, bool, Dictionary<ItemType, string>> onSuccess, System.Action<string> onFail)
    {
        var request = new Dictionary<string, object>();
        request.Add("minRating", minRating);
        request.Add("maxRating", maxRating);
        request.Add("requestUserName", GlobalDataKeeper.runtime.selectedProfile.playerName);
        
        string localUserFBId = null;
        SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("localPlayer_FacebookID", out localUserFBId);
        request.Add("requestUserFacebookId", localUserFBId ?? string.Empty);
        request.Add("playedOpponents",StatisticsController.Instance.PvPOpponentNames.ToList());

        IWService<DataStorageService, IDataStorageManager>.Instance.Manager.PerformCustomActionWithSingleParseObjectResult(
            "getRandomPvPDataForRatingRange",
            request,
            (result) =>
            {
                var payload = new UserPvPDataObject();
                payload.Deserialize(result);
                
                // A result whose name contains the local name without its suffix is treated as a
                // failure, so the caller falls back to a generated bot instead of the player's own
                // data.
                if (payload.UserName.Contains(GlobalDataKeeper.GetUsernameWithoutSuffix(GlobalDataKeeper.runtime.selectedProfile.playerName)))
                {
                    onFail.SafeInvoke("Fetched Username string contained local user name");
                    return;
                }

                // The avatar is a 320 by 320 URL built from the Facebook id, or empty when the
                // stored user has none.
                string avatarURL = !string.IsNullOrEmpty(payload.FacebookId) ? FacebookManager.GetAvatarURLByFacebookId(payload.FacebookId, 320, 320) : string.Empty;
                onSuccess.SafeInvoke(payload.UserName, avatarURL, payload.IsPremiumAccount, payload.Equipment);
            },
            (error) =>
            {
                onFail.SafeInvoke(error);
            });
    }

    /// <summary>
    /// Copies the pack's cloth pieces and helmet, plus the sword and shield, onto the enemy and
    /// derives the AI's combat values from item stats. Speed is the mean itemSpeed of the four
    /// items, armour is the mean multiplier of cloth and helmet, and shield armour and attack are
    /// the shield's and sword's multipliers.
    /// </summary>
    private void SetBotEquipment(BaseEnemy enemy, BaseItem pack, BaseItem sword, BaseItem shield)
    {
        BaseItem armourCloth = null;
        BaseItem armourHelm = null;

        // If a pack lists several cloths or helmets, the last one in itemsInPack wins.
        foreach (string itemInPackId in pack.itemsInPack)
        {
            BaseItem item = GlobalDataKeeper.runtime.items.FirstOrDefault(i => i.id == itemInPackId);
            if (item.ItemType == ItemType.Cloth)
            {
                armourCloth = item;
            }
            if (item.ItemType == ItemType.Helmet)
            {
                armourHelm = item;
            }
        }

        enemy.head = armourCloth.cloth.head;
        enemy.body = armourCloth.cloth.body;
        enemy.boots = armourCloth.cloth.boots;
        enemy.gloves = armourCloth.cloth.gloves;
        enemy.chain = armourCloth.cloth.chain;
        enemy.cloak = armourCloth.cloth.cloak;

        enemy.helmet = armourHelm.helmet;

        enemy.sword = sword.sword;
        enemy.shield = shield.shield;

        float speedBonus = (armourCloth.itemSpeed + armourHelm.itemSpeed + sword.itemSpeed + shield.itemSpeed) / 4;
        enemy.speed = speedBonus;

        EnemyFighter enemyFighter = PvPPanel.runtime.pve_fighters.enemyFighter;
        enemyFighter.ai.MultiplayerBot_Armour = (armourCloth.itemMultiplyer + armourHelm.itemMultiplyer) / 2;
        enemyFighter.ai.MultiplayerBot_ShieldArmour = shield.itemMultiplyer;
        enemyFighter.ai.MultiplayerBot_Attack = sword.itemMultiplyer;
        enemyFighter.ai.MultiplayerBot_Speed = speedBonus;

        // Hardcore bots scale with the stored arena rating; at 50, enemy.speed is multiplied by
        // 1.06 and attack, armour and shield armour by 1.25, while MultiplayerBot_Speed keeps the
        // unscaled value.
        if (enemy.isHardcoreMultiplayerBot)
        {
            float localPlayerArenaMedian = 0f;
			localPlayerArenaMedian = SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("localPlayer_arenaDifficultyRating", out localPlayerArenaMedian) ? localPlayerArenaMedian : 0f;
            enemy.speed *= Mathf.Lerp(1.02f, 1.1f, localPlayerArenaMedian / 100f);
            enemyFighter.ai.MultiplayerBot_Attack *= Mathf.Lerp(1.1f, 1.4f, localPlayerArenaMedian / 100f);
            enemyFighter.ai.MultiplayerBot_Armour *= Mathf.Lerp(1.1f, 1.4f, localPlayerArenaMedian / 100f);
            enemyFighter.ai.MultiplayerBot_ShieldArmour *= Mathf.Lerp(1.1f, 1.4f, localPlayerArenaMedian / 100f);
        }

        SetBotAbilities(pack);
    }

    /// <summary>
    /// Rebuilds the ability list from scratch so nothing carries over from a previous bot, adding
    /// each Ability item that the pack lists.
    /// </summary>
    private void SetBotAbilities(BaseItem pack)
    {
        EnemyFighter enemyFighter = PvPPanel.runtime.pve_fighters.enemyFighter;
        enemyFighter.ai.Abilities = new List<Ability>();

        foreach (string itemID in pack.itemsInPack)
        {
            BaseItem itemInPack = GlobalDataKeeper.runtime.items.FirstOrDefault(a => a.id == itemID);
            if (itemInPack.ItemType == ItemType.Ability)
            {
                BaseItem ability = GlobalDataKeeper.runtime.items.FirstOrDefault(i => i.ItemType == ItemType.Ability && i.id == itemInPack.id);

                if (ability == null)
                {
                    Debug.LogError("Ability item has not been found for id = " + itemInPack.id);
                }

                enemyFighter.ai.Abilities.Add(ability.ability);
            }
        }
    }
}
