/*
 * Coordinates the pre-battle handshake between the clients of a room through numbered network
 * events. AcceptGame broadcasts code 130. Once every tracked client has accepted, the master sends
 * code 120 with a location. A receiver of 120 answers with its profile (117), and the master
 * answers a received 117 with its own profile. Each 117 receiver checks the opponent's items,
 * switches to the PvP fighters, then loads the local character and after it the enemy one. When
 * the enemy load finishes, Ready broadcasts 103, and once every tracked client is ready the
 * session moves to battle start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BattleReadyState : INetworkSessionState, IBattleReadyState
{
    /// <summary>
    /// Gets or sets callback to session updates (for observing).
    /// </summary>
    public Action<INetworkSessionState> OnSessionUpdate { get; set; }

    private NetworkSession networkSession;
    /// <summary>
    /// Holds a ready flag for each client id that was in the room when the state began. Ids that
    /// join later are never added, so their events are ignored.
    /// </summary>
    private Dictionary<int, bool> readyStates;
    /// <summary>
    /// Holds an accept flag per client id, filled the same way as readyStates. AcceptGame sets it
    /// locally and code 130 sets it for the other clients.
    /// </summary>
    private Dictionary<int, bool> requestsForData;

    /// <summary>
    /// Holds the opponent data taken from the last 117 event. ChangeToPvPFighters and
    /// LoadEnemyCharacter read it.
    /// </summary>
    private string m_wearedEnemyItems = string.Empty;
    private string m_enemyName = string.Empty;
    private string m_enemyFacebookAvatarURL = string.Empty;
    private bool m_isPremiumAccount;

    public int SessionType
    {
        get
        {
            return 3;
        }
    }

    public void BeginState(NetworkSession networkSession)
    {
        this.networkSession = networkSession;

        networkSession.NetworkManager.NetworkObserver.OnReceiveEvent += OnReceiveEventHandler;
        networkSession.NetworkManager.NetworkObserver.OnPlayerDisconnectedEvent += OnPlayerDisconnectedEventHandler;

        // Observers are notified before the dictionaries exist, so anything they read at this
        // point must tolerate null, as IsMeReady does.
        if (OnSessionUpdate != null)
        {
            OnSessionUpdate(this);
        }

        readyStates = new Dictionary<int, bool>();
        requestsForData = new Dictionary<int, bool>();

        List<int> idsList = networkSession.NetworkManager.GetClientsIdsInJoinedRoom();
        foreach (int id in idsList)
        {
            readyStates.Add(id, false);
            requestsForData.Add(id, false);
        }
    }

    public void EndState()
    {
        networkSession.NetworkManager.NetworkObserver.OnReceiveEvent -= OnReceiveEventHandler;
        networkSession.NetworkManager.NetworkObserver.OnPlayerDisconnectedEvent -= OnPlayerDisconnectedEventHandler;
    }

    /// <summary>
    /// Any player leaving, whatever the id, sends the session back to its previous state.
    /// </summary>
    private void OnPlayerDisconnectedEventHandler(int playerID)
    {
        networkSession.ToPreviousState();
    }

    public string GetDescription()
    {
        string desc = string.Format("Battle Ready State - RoomId: {0}", networkSession.NetworkManager.IsInRoom ?  networkSession.NetworkManager.RoomId : "no room");
        return desc;
    }

    public void Ready()
    {
        NSEventData eventData = new NSEventData(networkSession.NetworkManager.ClientId);
        eventData.Code = 103;
        // The local flag is set before the check, so on the last client to become ready this call
        // itself triggers ToBattleStart.
        readyStates[networkSession.NetworkManager.ClientId] = true;
        networkSession.NetworkManager.RaiseEvent(eventData);

        CheckForReadyComplete();

        if (OnSessionUpdate != null)
        {
            OnSessionUpdate(this);
        }
    }

    public void AcceptGame()
    {
        NSEventData eventData = new NSEventData(networkSession.NetworkManager.ClientId);
        eventData.Code = 130;
        requestsForData[networkSession.NetworkManager.ClientId] = true;
        networkSession.NetworkManager.RaiseEvent(eventData);

        // On a non-master client this check never sends anything, so the flow waits for the
        // master's 120 event.
        CheckForRequestComplete();

        if (OnSessionUpdate != null)
        {
            OnSessionUpdate(this);
        }
    }

    private void SendProfileData()
    {
        NSEventData eventData = new NSEventData(networkSession.NetworkManager.ClientId);
        eventData.Code = 117;
        eventData.Parameters.Add("name", GlobalDataKeeper.GetUsernameWithoutSuffix(GlobalDataKeeper.runtime.selectedProfile.playerName));

        // The avatar URL is sent only when the stored Facebook login flag is true and a non-empty
        // id is stored. Otherwise an empty string is sent, and the receiver keeps it as it is.
        string facebookId = null;
        bool isFbLogin;
        if (SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("localPlayer_LoginedToFacebook", out isFbLogin) &&
            isFbLogin)
        {
            SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("localPlayer_FacebookID", out facebookId);
        }
        eventData.Parameters.Add("facebookAvatarURL",
            !string.IsNullOrEmpty(facebookId) ? FacebookManager.GetAvatarURLByFacebookId(facebookId, 320, 320) : string.Empty);
        eventData.Parameters.Add("isPremiumAccount", SingletonGameObject<PremiumAccountController>.Instance.IsPremiumAccount);
        // The receiver requires this list to hold at least four names, all known locally, starting
        // with the worn cloth, helmet, shield and sword.
        eventData.Parameters.Add("wearedItems", NetworkInitializer.Instance.MyWearedItems);
        networkSession.NetworkManager.RaiseEvent(eventData);

        if (OnSessionUpdate != null)
        {
            OnSessionUpdate(this);
        }
    }

    private void SendLocationData()
    {
        // The location is always "none". The master stores it locally, and receivers store
        // whatever value arrives in code 120.
        string location = "none";
        NetworkInitializer.Instance.LocationToLoad = location;

        NSEventData eventData = new NSEventData(networkSession.NetworkManager.ClientId);
        eventData.Code = 120;
        eventData.Parameters.Add("locationName", location);
        networkSession.NetworkManager.RaiseEvent(eventData);

        if (OnSessionUpdate != null)
        {
            OnSessionUpdate(this);
        }
    }

    public bool IsMeReady
    {
        get
        {
            // Guards against being read before BeginState builds the dictionary, and against the
            // own id missing from the room list.
            if (readyStates != null && readyStates.ContainsKey(networkSession.NetworkManager.ClientId))
            {
                return readyStates[networkSession.NetworkManager.ClientId];
            }
            return false;
        }
    }

    private void OnReceiveEventHandler(NSEventData eventData)
    {
        switch (eventData.Code)
        {
            case 103:
                {
                    // Ready events from ids that were not tracked since BeginState are dropped
                    // rather than added, so they cannot complete the set.
                    if (readyStates.ContainsKey(eventData.SenderId))
                    {
                        readyStates[eventData.SenderId] = true;
                    }
                }
                break;

            case 120:
                {
                    string locationName = eventData.Parameters["locationName"].ToString();
                    if (NetworkInitializer.Instance != null)
                    {
                        NetworkInitializer.Instance.LocationToLoad = locationName;
                    }

                    // A receiver of the location replies with its own profile, which starts the
                    // profile exchange.
                    SendProfileData();
                }
                break;

            case 117:
                {
                    // The fields are overwritten before validation, so a rejected payload still
                    // replaces the earlier opponent data. The casts and ToString calls assume all
                    // four keys are present.
                    m_enemyName = eventData.Parameters["name"].ToString();
                    m_enemyFacebookAvatarURL = eventData.Parameters["facebookAvatarURL"].ToString();
                    m_isPremiumAccount = (bool)eventData.Parameters["isPremiumAccount"];
                    m_wearedEnemyItems = eventData.Parameters["wearedItems"].ToString();

                    // If there are fewer than four names, or any name is not in the local item
                    // catalogue, this throws out of the handler. The remaining steps, including
                    // the final ready check and the observer notification, are then skipped.
                    if (string.IsNullOrEmpty(m_wearedEnemyItems) || !AreItemsKnown(m_wearedEnemyItems))
                    {
                        throw new Exception("Opponent items have not been transfered properly");
                    }

                    // Only the master answers a profile with its own. A non-master already sent
                    // its profile when it received 120.
                    if (networkSession.NetworkManager.IsMasterClient)
                    {
                        SendProfileData();
                    }

                    ChangeToPvPFighters();
                }
                break;

            case 130:
                {
                    if (requestsForData.ContainsKey(eventData.SenderId))
                    {
                        requestsForData[eventData.SenderId] = true;
                    }

                    CheckForRequestComplete();
                }
                break;
        }

        // Runs after every event, not only 103, so a completed set can also be detected on an
        // unrelated event.
        CheckForReadyComplete();

        if (OnSessionUpdate != null)
        {
            OnSessionUpdate(this);
        }
    }

    /// <summary>
    /// An empty readyStates counts as complete, so with no tracked clients the first check starts
    /// the battle.
    /// </summary>
    private bool CheckForReadyComplete()
    {
        bool ready = true;
        foreach (var state in readyStates)
        {
            if (!state.Value)
            {
                ready = false;
            }
        }

        if (ready)
        {
            ToBattleStart();
        }

        return ready;
    }

    private bool CheckForRequestComplete()
    {
        bool ready = true;
        foreach (var state in requestsForData)
        {
            if (!state.Value)
            {
                ready = false;
            }
        }

        // Needs both every accept flag and master status. For example, with two clients of which
        // only one has accepted, this returns false and sends nothing.
        if (ready && networkSession.NetworkManager.IsMasterClient)
        {
            SendLocationData();
        }

        return ready;
    }

    /// <summary>
    /// Runs in this order: show the fighters, switch the session state, pay, then enter the fight
    /// UI and start gameplay.
    /// </summary>
    private void ToBattleStart()
    {
        GameplayController.runtime.fighters.Unhide();
        networkSession.ToBattleStartState();

        // The duel price is charged only when the active network manager is a PUNNetworkManager.
        if (IWService<NetworkService, INetworkManager>.Instance.Manager is PUNNetworkManager)
        {
            PayForCurrentDuel();
        }

        PvPPanel.runtime.EnterFight();
        FightTestEditor.runtime.StartGP();
    }

    private void ChangeToPvPFighters()
    {
        GamePlayFighters pvpFighters = PvPPanel.runtime.pvp_fighters;
        GamePlayFighters pveFighters = PvPPanel.runtime.pve_fighters;

        // The PvE profile character is deleted and its fighter set hidden before the PvP set is
        // shown and loaded.
        pveFighters.profileFighter.character.DeleteCharacter(true);
        pveFighters.gameObject.SetActive(false);
        pvpFighters.gameObject.SetActive(true);

        pvpFighters.fighter1.GetComponent<CharacterLoader>().profile = GlobalDataKeeper.runtime.selectedProfile;
        CharacterLoader loader = pvpFighters.fighter1.GetComponent<CharacterLoader>();
        // Loading the enemy is chained to the local character's load completion through
        // OnProfileCharacterLoaded.
        loader.EventCharacterLoaded += OnProfileCharacterLoaded;
        loader.StartLoading();
        GameplayController.runtime.fighters.fighter1.Name = GlobalDataKeeper.GetUsernameWithoutSuffix(GlobalDataKeeper.runtime.selectedProfile.playerName);

        GameplayController.runtime.fighters.fighter2.Name = GlobalDataKeeper.GetUsernameWithoutSuffix(m_enemyName);
        GameplayController.runtime.fighters.fighter2.FacebookAvatarURL = m_enemyFacebookAvatarURL;
        GameplayController.runtime.fighters.fighter2.IsPremiumAccount = m_isPremiumAccount;
        // From here on GameplayController uses the PvP fighters. They stay hidden until
        // ToBattleStart unhides them.
        GameplayController.runtime.fighters = pvpFighters;
        GameplayController.runtime.fighters.Hide();

        if (GlobalDataKeeper.runtime.dcpPlay != null)
        {
            GlobalDataKeeper.runtime.dcpPlay.gameObject.SetActive(false);
        }
    }

    private void OnProfileCharacterLoaded(CharacterLoader loader)
    {
        // Unsubscribes from the profileFighter loader so that a later load does not rerun this
        // chain.
        PvPPanel.runtime.pvp_fighters.profileFighter.GetComponent<CharacterLoader>().EventCharacterLoaded -= OnProfileCharacterLoaded;

        // Places the local character at a fixed offset, turned -90 degrees about the vertical
        // axis.
        loader.transform.localPosition = new Vector3(-0.55f, 0f, 0f);
        loader.transform.localRotation = Quaternion.Euler(0f, -90f, 0f);

        LoadEnemyCharacter();
    }

    /// <summary>
    /// Splits the list with SQLSaver.stringToArray. It accepts the list only if there are at least
    /// four names and each one matches an itemName in the local catalogue. For example, a list of
    /// three names returns false straight away.
    /// </summary>
    private static bool AreItemsKnown(string itemsList)
    {
        string[] itemNames;
        SQLSaver.stringToArray(itemsList, out itemNames);
        if (itemNames == null || itemNames.Length < 4)
        {
            return false;
        }
        return itemNames.All(name => GlobalDataKeeper.runtime.items.Any(a => a.itemName == name));
    }

    private void LoadEnemyCharacter()
    {
        string[] boughtItemsNames;
        SQLSaver.stringToArray(m_wearedEnemyItems, out boughtItemsNames);
        BaseProfile enemyProfile = new BaseProfile();

        // The first four names map in order to the worn slots cloth, helmet, shield and sword.
        // Every name, worn ones included, also goes into the bought arrays at the same index. With
        // seven names, indices 0 to 3 fill both sets and indices 4 to 6 fill only the bought set.
        enemyProfile.wearedTypes = new string[4];
        enemyProfile.wearedTypes[0] = "cloth";
        enemyProfile.wearedTypes[1] = "helmet";
        enemyProfile.wearedTypes[2] = "shield";
        enemyProfile.wearedTypes[3] = "sword";
        enemyProfile.itemsWeared = new BaseItem[4];
        enemyProfile.itemsWearedMults = new int[4];
        enemyProfile.itemsWearedNames = new string[4];

        enemyProfile.itemsBought = new BaseItem[boughtItemsNames.Length];
        enemyProfile.itemsBoughtMults = new int[boughtItemsNames.Length];
        enemyProfile.itemsBoughtNames = new string[boughtItemsNames.Length];
        enemyProfile.itemsBoughtTypes = new int[boughtItemsNames.Length];

        for (int i = 0; i < 4; i++)
        {
            // AreItemsKnown passed for this same list before ChangeToPvPFighters ran, so these
            // lookups find a catalogue item.
            enemyProfile.itemsWeared[i] =
                GlobalDataKeeper.runtime.items.FirstOrDefault(a => a.itemName == boughtItemsNames[i]);

            enemyProfile.itemsWearedMults[i] = enemyProfile.itemsWeared[i].itemMultiplyer;
            enemyProfile.itemsWearedNames[i] = enemyProfile.itemsWeared[i].itemName;

            enemyProfile.itemsBought[i] = enemyProfile.itemsWeared[i];
            enemyProfile.itemsBoughtTypes[i] = enemyProfile.itemsWeared[i].type;
            enemyProfile.itemsBoughtMults[i] = enemyProfile.itemsWeared[i].itemMultiplyer;
            enemyProfile.itemsBoughtNames[i] = enemyProfile.itemsWeared[i].itemName;
        }

        for (int i = 4; i < boughtItemsNames.Length; i++)
        {
            enemyProfile.itemsBought[i] = GlobalDataKeeper.runtime.items.FirstOrDefault(a => a.itemName == boughtItemsNames[i]);
            enemyProfile.itemsBoughtTypes[i] = enemyProfile.itemsBought[i].type;
            enemyProfile.itemsBoughtMults[i] = enemyProfile.itemsBought[i].itemMultiplyer;
            enemyProfile.itemsBoughtNames[i] = enemyProfile.itemsBought[i].itemName;
        }

        PvPPanel.runtime.pvp_fighters.fighter2.GetComponent<CharacterLoader>().profile = enemyProfile;
        PvPPanel.runtime.pvp_fighters.fighter2.GetComponent<CharacterLoader>().StartLoading_panel(false);

        // When the loading panel is about to hide, OnEnemyCharacterLoaded marks this client ready.
        GlobalDataKeeper.runtime.loadingPanelBeforeHiding += OnEnemyCharacterLoaded;
    }

    private void OnEnemyCharacterLoaded()
    {
        Ready();
    }

    private void PayForCurrentDuel()
    {
        TournamentInfo currentDuel = IWService<TournamentsService, ITournamentsManager>.Instance.Manager.ActiveTournament;

        // Each price entry is subtracted from the matching currency, and types other than Silver
        // and Gold are ignored. For example, a price of Silver 50 on a profile with 200 silver
        // leaves 150.
        foreach (var price in currentDuel.Price)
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
        // Saves locally first. Registered profiles are also pushed to the cloud, and only a
        // failure there is logged.
        GlobalDataKeeper.runtime.SaveSelectedInventory();

        if (GlobalDataKeeper.runtime.selectedProfile.IsRegistered)
        {
            IWService<UserSessionService, IUserSessionManager>.Instance.Manager.SaveUserProgress(null, (error) =>
            {
                Debug.LogError("Failed to save user progress in cloud. Reason: " + error);
            });
        }

        UIProfileStatsController.runtime.UpdateStats();
    }
}
