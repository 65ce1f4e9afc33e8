/*
 * Finds or creates a networked match room for the local player's rating, and falls back to a bot
 * battle when nobody joins quickly. BeginState hooks network observer events and picks the first
 * step from the connection status: reconnect, search the lobby, leave the current room, or join
 * the lobby. A failed room search creates a room tagged with the player's rating. A join either
 * goes straight to battle ready when the room is full or starts a wait coroutine, which ends in a
 * bot session, battle ready, or leaving the room. EndState removes every handler BeginState adds
 * and destroys the coroutine host.
 */
using System.Collections;
using UnityEngine;

public class MatchmakingState : INetworkSessionState
{
	#region State Properties

	public System.Action<INetworkSessionState> OnSessionUpdate { get; set; }
	public int SessionType { get { return (int)NetworkSession.SessionType.Matchmaking; } }

    #endregion

    #region Consts

    /// <summary>
    /// Fractions of the player's rating used as the search half-width; the search starts at 20
    /// percent and can widen to 30 percent.
    /// </summary>
    private const float InitialRatingRangePercent = 0.2f;
    private const float MaxRatingRangePercent = 0.3f;

    #endregion

    #region Private members

    private float localPlayerRating;
    private float m_currentRatingRangePercent;

    private byte maxPlayers;
    private NetworkSession networkSession;
    private MonoBehaviour coroutineHandler;
    private Coroutine waitForOtherPlayersCoroutine;

    /// <summary>
    /// Stays at float.MinValue until BeginState records Time.time; the 1.5 second and 3 second
    /// checks and the MatchmakingTime analytic all measure from it.
    /// </summary>
    private float m_matchmakingStartTime = float.MinValue;

	#endregion

	#region Structors

	public MatchmakingState(float localPlayerRating, byte maxPlayers)
	{
		this.localPlayerRating = localPlayerRating;
        m_currentRatingRangePercent = InitialRatingRangePercent;
		this.maxPlayers = maxPlayers;
  }

	#endregion

	#region INetworkSessionState implementation

	public void BeginState(NetworkSession networkSession)
	{
		m_matchmakingStartTime = Time.time;
        this.networkSession = networkSession;

		networkSession.NetworkManager.NetworkObserver.OnJoinRoomEvent += OnJoinRoomEventHandler;
		networkSession.NetworkManager.NetworkObserver.OnJoinRoomFailedEvent += OnJoinRoomFailedEventHandler;
		networkSession.NetworkManager.NetworkObserver.OnLeftRoomEvent += OnLeftRoomEventHandler;

		networkSession.NetworkManager.NetworkObserver.OnJoinedLobbyEvent += OnJoinedLobbyEventHandler;
		networkSession.NetworkManager.NetworkObserver.OnLeftLobbyEvent += OnLeftLobbyEventHandler;

		networkSession.NetworkManager.NetworkObserver.OnDisconnectedEvent += OnDisconnectedEventHandler;

		// Temporary GameObject hosting the wait coroutine; EndState destroys it, which also stops
		// any coroutine still running on it.
		coroutineHandler = new GameObject("network.state.handler").AddComponent<EmptyComponent>();

		if (!networkSession.NetworkManager.IsConnected)
		{
			ToNetworkConnectionState();
		}
		else
		{
			if (networkSession.NetworkManager.IsInLobby)
			{
				FindRoom();
			}
			else if (networkSession.NetworkManager.IsInRoom)
			{
				networkSession.NetworkManager.LeaveRoom();
			}
			else
			{
				networkSession.NetworkManager.JoinLobby();
			}
		}
	}

	public void EndState()
	{
		networkSession.NetworkManager.NetworkObserver.OnJoinRoomEvent -= OnJoinRoomEventHandler;
		networkSession.NetworkManager.NetworkObserver.OnJoinRoomFailedEvent -= OnJoinRoomFailedEventHandler;
		networkSession.NetworkManager.NetworkObserver.OnLeftRoomEvent -= OnLeftRoomEventHandler;

		networkSession.NetworkManager.NetworkObserver.OnJoinedLobbyEvent -= OnJoinedLobbyEventHandler;
		networkSession.NetworkManager.NetworkObserver.OnLeftLobbyEvent -= OnLeftLobbyEventHandler;

		networkSession.NetworkManager.NetworkObserver.OnDisconnectedEvent -= OnDisconnectedEventHandler;

		Object.Destroy(coroutineHandler.gameObject);
	}

	public string GetDescription()
	{
		// The rating range here is a fraction and is added to and subtracted from the rating as
		// is. It is shown only for display; FindRoom applies it as a fraction of the rating.
		var description = "Matchmaking" + string.Format("- RoomId: {0} \n filter: Level >= {1} AND Level <= {2}",
						(networkSession.NetworkManager.IsInRoom ? networkSession.NetworkManager.RoomId : "no room"),
						(localPlayerRating - m_currentRatingRangePercent), (localPlayerRating + m_currentRatingRangePercent));
		return description;
	}

	#endregion

	#region Biolerplate

	private void FindRoom()
	{
		if (networkSession.NetworkManager.IsConnected)
		{
            // This filter asks for C0 within the current rating range. Joining fails whenever no room
            // matches, and then AutoCreateRoom takes over through OnJoinRoomFailed.
            float ratingRange = localPlayerRating * m_currentRatingRangePercent;
            // Example: rating 1000 at 20 percent gives C0 >= 800 AND C0 <= 1200, and 700 to 1300
            // at 30 percent; InvariantCulture keeps a dot as the decimal separator in any locale.
            string sqlLobbyFilter = "C0 >= " + (localPlayerRating - ratingRange).ToString(System.Globalization.CultureInfo.InvariantCulture)
                + " AND C0 <= " + (localPlayerRating + ratingRange).ToString(System.Globalization.CultureInfo.InvariantCulture);
            networkSession.NetworkManager.JoinRoom(maxPlayers, sqlLobbyFilter);
		}
		else
		{
			networkSession.ToNetworkConnectionState();
		}
	}

	/// <summary>
	/// The new room carries the player's rating as C0, the property that FindRoom filters match
	/// against.
	/// </summary>
	private void AutoCreateRoom()
	{
		if (networkSession.NetworkManager.IsConnected)
		{
			Hashtable customProperties = new Hashtable
        {
			{"C0", localPlayerRating},
		};

			networkSession.NetworkManager.CreateRoom(maxPlayers, customProperties);
		}
		else
		{
			networkSession.ToNetworkConnectionState();
		}
	}

	/// <summary>
	/// Waits a random 2 to 5 seconds of accumulated frame time. A complete room forces time to 5,
	/// which always ends the loop because the drawn wait never exceeds 5.
	/// </summary>
	private IEnumerator WaitForOtherPlayers()
	{
        const float MinWaitingTime = 2.0f;
        const float MaxWaitingTime = 5.0f;

        float time = 0f;

        float waitTime = Random.Range(MinWaitingTime, MaxWaitingTime);
		while (time < waitTime)
		{
			time += Time.deltaTime;

            // Stop waiting if the room is complete, and start Battle Ready phase
            if (networkSession.NetworkManager.IsCurrentRoomComplete)
            {
                time = MaxWaitingTime;
            }

            // This check runs every frame while the room is not complete, so after 3 seconds from
            // the start of matchmaking the bot session wins over any remaining wait.
            else if (Time.time - m_matchmakingStartTime > 3f)
            {
                TournamentInfo currentDuel = IWService<TournamentsService, ITournamentsManager>.Instance.Manager.ActiveTournament;
                IWService<AnalyticsService, IAnalyticsManager>.Instance.Manager.LogEvent("BotBattleStarted",
                    "Stake", GetDuelStakeDescription(currentDuel.Price));
                networkSession.ToBotSession();
                yield break;
            }

            yield return time;
 		}

		// nothing happend,leave room and restart
		if (!networkSession.NetworkManager.IsCurrentRoomComplete)
		{
            // Widening the range to 30 percent after 1.5 seconds changes the range used by the next FindRoom.
            if (Time.time - m_matchmakingStartTime >= 1.5f)
            {
                m_currentRatingRangePercent = MaxRatingRangePercent;
            }


            networkSession.NetworkManager.LeaveRoom();
		}
		else
		{
            TournamentInfo currentDuel = IWService<TournamentsService, ITournamentsManager>.Instance.Manager.ActiveTournament;
            IWService<AnalyticsService, IAnalyticsManager>.Instance.Manager.LogEvent("PVPBattleStarted",
                "Stake", GetDuelStakeDescription(currentDuel.Price),
                "MatchmakingTime", Time.time - m_matchmakingStartTime);

            networkSession.ToBattleReadyState();
		}
	}

    /// <summary>
    /// Joins each price entry as type name then amount, separated by dots, so Silver 100 then Gold
    /// 5 gives "Silver100.Gold5"; an empty price yields an empty string.
    /// </summary>
    private string GetDuelStakeDescription(System.Collections.Generic.IDictionary<TournamentInfo.PriceType, int> price)
    {
        System.Text.StringBuilder str = new System.Text.StringBuilder();
        foreach (var entry in price)
        {
            str.Append(entry.Key)
                .Append(entry.Value)
                .Append(".");
        }
        if (str.Length > 0)
        {
            str.Remove(str.Length - 1, 1);
        }
        return str.ToString();
    }

    #endregion

    #region event handlers

    /// <summary>
    /// Stops any wait still running so only one WaitForOtherPlayers coroutine exists after each
    /// room join.
    /// </summary>
    private void OnJoinRoomEventHandler()
    {
        if (waitForOtherPlayersCoroutine != null)
        {
            coroutineHandler.StopCoroutine(waitForOtherPlayersCoroutine);
            waitForOtherPlayersCoroutine = null;
        }

        if (networkSession.NetworkManager.IsCurrentRoomComplete)
        {
            // switch to BattleReady state`
            networkSession.ToBattleReadyState();
        }
        else
        {
            // wait for players
            waitForOtherPlayersCoroutine = coroutineHandler.StartCoroutine(WaitForOtherPlayers());
        }

        if (OnSessionUpdate != null)
        {
            OnSessionUpdate(this);
        }
    }

    /// <summary>
    /// A failed join creates a new room rather than retrying the search.
    /// </summary>
    private void OnJoinRoomFailedEventHandler()
    {
        AutoCreateRoom();
    }

    private void OnLeftRoomEventHandler()
    {
    }

    /// <summary>
    /// Each lobby join starts a room search.
    /// </summary>
    private void OnJoinedLobbyEventHandler()
    {
        FindRoom();
    }

    private void OnLeftLobbyEventHandler()
    {

    }

    /// <summary>
    /// A disconnection at any point during matchmaking hands over to the connection state.
    /// </summary>
    private void OnDisconnectedEventHandler()
    {
        ToNetworkConnectionState();
    }

    #endregion

    #region Switch to other states

    private void ToNetworkConnectionState()
	{
		networkSession.ToNetworkConnectionState();
	}
	#endregion
}
