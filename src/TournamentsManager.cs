/*
 * Keeps the client's view of tournaments: the list of active tournaments, the current player's
 * session rows and a per-type cache of tournament definitions, all loaded asynchronously through
 * DataStorageService. Each save or delete of a session is followed by a full reload of the
 * player's sessions before the caller's callback runs, so CurrentTournamentsSessions matches
 * storage again. Registration checks, ranks and statuses read these in-memory lists, so
 * GetUserTournamentSessions (or ReloadTournamentsData) must have succeeded first. Match results go
 * either to LocalTournamentManager when it is active, or into rank increments for registered,
 * running tournaments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TournamentsManager : IWManager<TournamentsManager>, ITournamentsManager
{
    // Private fields
    List<ActiveTournamentData> currentTournaments;
	List<TournamentSession> currentTournamentsSessions;
	/// <summary>
	/// Tournament definitions grouped by Type. This stays null until DownloadTournamentsInfo
	/// succeeds, and GetTournamentsInfo then uses it as a cache.
	/// </summary>
	Dictionary<TournamentType, List<TournamentInfo>> m_tournamentInfos;
    #region ITournamentsManager implementation

	public static string TournamentsTableName = "Tournaments";
	public static string ActiveTournamentsTableName = "ActiveTournaments";
	public static string UserTournamentsTableName = "UserTournaments";

	public TournamentInfo ActiveTournament
	{
		get;
		set;
	}

	public List<ActiveTournamentData> CurrentTournaments
	{ 
		get 
		{
			return currentTournaments;
		}
	}

	public List<TournamentSession> CurrentTournamentsSessions
	{ 
		get 
		{
			return currentTournamentsSessions;
		}
	}

	#region ITournamentsManager implementation

	public bool TournamentsInfoFetched
	{
		get
		{
			// True once the cache dictionary exists, even if the download returned no tournaments.
			return m_tournamentInfos != null && true;
		}
	}

	public void GetUserTournamentSessions (Action<List<TournamentSession>> onComplete)
	{
		Dictionary<string, object> filter = new Dictionary<string, object>
		{
			{ "playerId", UserSessionService.Instance.Manager.CurrentUserProfile.Uid }
		};
		
		List<string> keys = new List<string>();
		
		DataStorageService.Instance.Manager.GetObjectsWithFilter(
			UserTournamentsTableName, 
			filter, 
			keys, 
			(IList<IDictionary<string, object>> objects, string error) => 
			{
				// On error the stored session list is left unchanged and the callback gets null.
				if(error != null)
				{
					if (onComplete != null)
					{
						onComplete(null);
					}
					return;
				}
				
				List<TournamentSession> sessions = new List<TournamentSession>();
				foreach(IDictionary<string, object> obj in objects)
				{
					TournamentSession session = new TournamentSession ();
					session.Deserialize(obj);
					sessions.Add(session);
				}
				
				// Replaces the cached list only after a successful read, so IsRegistered and the
				// update methods see the rows storage currently holds.
				currentTournamentsSessions = sessions;

				if (onComplete != null)
				{
					onComplete(sessions);
				}
			}
		);
	}

	public void GetUsersSessionInTournament (ActiveTournamentData tournament, Action<List<TournamentSession>> onComplete)
	{
		Dictionary<string, object> filter = new Dictionary<string, object>
		{
			{ "tournamentId", tournament.Uid}
		};
		
		List<string> keys = new List<string>();
		
		DataStorageService.Instance.Manager.GetObjectsWithFilter(
			UserTournamentsTableName, 
			filter, 
			keys, 
			(IList<IDictionary<string, object>> objects, string error) => 
			{
				if(error != null)
				{
					if (onComplete != null)
					{
						onComplete(null);
					}
					return;
				}
				
				// Sessions of all players in the tournament go to the caller without replacing the
				// current player's cached list.
				List<TournamentSession> sessions = new List<TournamentSession>();
				foreach(IDictionary<string, object> obj in objects)
				{
					TournamentSession session = new TournamentSession ();
					session.Deserialize(obj);
					sessions.Add(session);
					Debug.Log(session);
				}
				
				if (onComplete != null)
				{
					onComplete(sessions);
				}
			}
		);
	}

	public bool IsRegistered (ActiveTournamentData tournament)
	{
		// Requires CurrentTournamentsSessions to be loaded; while it is still null, this foreach
		// throws NullReferenceException.
		foreach(TournamentSession session in CurrentTournamentsSessions)
		{
			if(session.TournamentId.Equals(tournament.Uid))
			{
				return true;
			}
		}

		return false;
	}

	public void RegisterInTournament(ActiveTournamentData tournament, Action<string> onComplete)
	{
		// When the player is already registered, nothing is saved and onComplete is never called.
		if(!IsRegistered(tournament))
		{
			TournamentSession session = new TournamentSession ();
			session.PlayerId  = UserSessionService.Instance.Manager.CurrentUserProfile.Uid;
			session.Rank = 0;
			session.TournamentId = tournament.Uid;
			
			DataStorageService.Instance.Manager.SaveObject(session.Serialize(), 
			      UserTournamentsTableName, 
			      (IDictionary<string, object> obj, string error) => 
			      {
					// The session list is reloaded before onComplete receives the save's error
					// value; the reload's own result is ignored.
					GetUserTournamentSessions(
						(List<TournamentSession> sessions) => 
						{
							if(onComplete != null)
							{
								onComplete(error);
							}
						}
					);
			      });
		}
	}

	public void UnregisterInTournament(ActiveTournamentData tournament, Action<string> onComplete)
	{
		if(IsRegistered (tournament))
		{
			// Each matching session is deleted separately, and each deletion reloads the sessions
			// and calls onComplete, so duplicate sessions produce several callbacks.
			foreach(TournamentSession session in CurrentTournamentsSessions)
			{
				if(session.TournamentId.Equals (tournament.Uid))
				{
					DataStorageService.Instance.Manager.DeleteObject(session.Serialize(),
					       UserTournamentsTableName,
					       (string error) => 
					       {
								GetUserTournamentSessions(
									(List<TournamentSession> sessionss) => 
									{
										if(onComplete != null)
										{
											onComplete(error);
									}
								});
					       });
				}
			}
		}
	}

	public void ReloadTournamentsData(Action onComplete)
	{
		// Runs the two reads in sequence and calls onComplete even if either one failed, because
		// neither result is inspected.
		GetActiveTournaments (
			(List<ActiveTournamentData> objects) => 
			{
				GetUserTournamentSessions (
					(List<TournamentSession> sessions) =>
					{
						if(onComplete != null)
						{
							onComplete();
						}
					});

		});
	}
	
	public void UpdateTournamentSession(ActiveTournamentData tournament, int rank, Action<string> onComplete)
	{
		foreach(TournamentSession session in CurrentTournamentsSessions)
		{
			if(session.TournamentId.Equals (tournament.Uid))
			{
				// The rank is changed in memory before saving, so it shows at once and is later
				// replaced by the reloaded row.
				session.Rank = rank;

				DataStorageService.Instance.Manager.SaveObject(session.Serialize(), 
				      UserTournamentsTableName, 
				      (IDictionary<string, object> obj, string error) => 
				      {
										GetUserTournamentSessions(
											(List<TournamentSession> sessionss) => 
											{
								if(onComplete != null)
								{
									onComplete(error);
								}
							});
				      });
			}
		}
	}
	
	public void UpdateTournamentSessions(bool isWinner, Action<string> onComplete)
	{
		//Special case for tournament manager, when tournament is active - update current step
		if(LocalTournamentManager.Instance.IsTournamentActive)
		{
			if(isWinner)
			{
				// A win advances the local step and a loss resets it to 0; no stored ranks change
				// in this branch.
				LocalTournamentManager.Instance.CompleteCurrentStep();
			}
			else
			{
				LocalTournamentManager.Instance.LoseTournament();
			}
		}
		else
		{
			// Without a loaded active-tournament list there is nothing to rank.
			if(CurrentTournaments == null)
			{
				return;
			}
			foreach (ActiveTournamentData tournament in CurrentTournaments) 
			{
				if (IsRegistered (tournament)) 
				{
					// Only wins during a running tournament count; losses, and wins before the
					// start or after the end, leave the rank alone.
					if (isWinner && GetTournamentStatus (tournament) == TournamentStatus.Active)
					{
						// Not null here because IsRegistered just matched the same session list.
						// Example: rank 4 becomes 5 and is saved with an empty callback.
						TournamentSession session = GetTournamentSession (tournament);
						int newRank = session.Rank + 1;
						UpdateTournamentSession (tournament, newRank, (string _) => {});
					}
				}
			}
		}
	}

	public TournamentSession GetTournamentSession(ActiveTournamentData tournament)
	{
		foreach(TournamentSession session in CurrentTournamentsSessions)
		{
			if(session.TournamentId.Equals (tournament.Uid))
			{
				return session;
			}
		}
		
		return null;
	}

	public void GetActiveTournaments (Action<List<ActiveTournamentData>> onComplete)
	{
		Dictionary<string, object> filter = new Dictionary<string, object>();
		
		// Passes tournamentId in the keys list; ActiveTournamentData.Deserialize reads that field
		// as a nested dictionary to fill TournamentInfo.
		List<string> keys = new List<string> { "tournamentId" };
		
		DataStorageService.Instance.Manager.GetObjectsWithFilter(
			ActiveTournamentsTableName, 
			filter, 
			keys, 
			(IList<IDictionary<string, object>> objects, string error) => 
			{
				if(error != null)
				{
					Debug.LogError("Error occured while getting active tournaments: " + error);

					if (onComplete != null)
					{
						onComplete(null);
					}
					return;
				}
				
				List<ActiveTournamentData> tournaments = new List<ActiveTournamentData>();
				foreach(IDictionary<string, object> obj in objects)
				{
					ActiveTournamentData data = new ActiveTournamentData ();
					data.Deserialize(obj);
					tournaments.Add(data);
				}
				
				currentTournaments = tournaments;

				if (onComplete != null)
				{
					onComplete(tournaments);
				}
			}
		);
	}

	public void GetTournamentsInfo (TournamentType tournamentType, Action<List<TournamentInfo>> onComplete, Action<string> onFail, bool forceReload = false)
	{
		// Cached path: once DownloadTournamentsInfo has filled the cache, a type with no entries
		// yields an empty list instead of a fetch. Undefined matches only definitions whose own
		// Type is Undefined.
		if (m_tournamentInfos != null && !forceReload) 
		{
			List<TournamentInfo> tournamentInfoList;
			if(m_tournamentInfos.TryGetValue(tournamentType, out tournamentInfoList))
			{
				onComplete.SafeInvoke(tournamentInfoList);
			}
			else 
			{
				onComplete.SafeInvoke(new List<TournamentInfo>());
			}
			return;
		}

		Dictionary<string, object> filter = new Dictionary<string, object>();
		
		// Undefined adds no filter and so reads definitions of every type; other types are sent in
		// lowercase, for example Global as "global".
		if(tournamentType != TournamentType.Undefined)
		{
			filter.Add("type", tournamentType.ToString ().ToLower ());
		}

		List<string> keys = new List<string>();
		
		DataStorageService.Instance.Manager.GetObjectsWithFilter(
			TournamentsTableName, 
			filter, 
			keys, 
			(IList<IDictionary<string, object>> objects, string error) => 
			{
				// Fetched results go only to the caller; this method never writes the cache.
				List<TournamentInfo> tournaments = null;

				if(error != null)
				{
					onFail.SafeInvoke("Error occured while getting tournaments info, tournament type =  " + tournamentType + ", error: " + error);
				}
				else
				{
				tournaments = new List<TournamentInfo>();
				foreach(IDictionary<string, object> obj in objects)
				{
					TournamentInfo tournament = new TournamentInfo();
					tournament.Deserialize(obj);
					tournaments.Add(tournament);
				}

				onComplete.SafeInvoke(tournaments);
				}
			}
		);
	}

	/// <summary>
	/// Compares against the local clock: NotStarted before StartDate, Active from StartDate through
	/// EndDate inclusive, otherwise Ended, which also covers an EndDate earlier than StartDate.
	/// </summary>
	public int GetTournamentStatus (ActiveTournamentData tournament)
	{
		if (tournament.TournamentInfo.StartDate > DateTime.Now) 
		{
			return TournamentStatus.NotStarted;
		}
		
		if (tournament.TournamentInfo.StartDate <= DateTime.Now && tournament.TournamentInfo.EndDate >= DateTime.Now) 
		{
			return TournamentStatus.Active;
		}

		return TournamentStatus.Ended;
	}
    
	public void DownloadTournamentsInfo()
	{
        // forceReload bypasses the cache. On success a new dictionary replaces the old one; the
        // empty failure handler leaves the previous cache in place.
        GetTournamentsInfo (
			TournamentType.Undefined,
			(List<TournamentInfo> tournaments) => 
			{
				m_tournamentInfos = new Dictionary<TournamentType, List<TournamentInfo>>();

				foreach (TournamentInfo tournament in tournaments)
				{
					if (!m_tournamentInfos.ContainsKey(tournament.Type))
					{
						m_tournamentInfos.Add(tournament.Type, new List<TournamentInfo>());
					}

					m_tournamentInfos[tournament.Type].Add(tournament);
				}

			},
			(string error) => 
			{
			}, 
			forceReload: true);
	}

	/// <summary>
	/// Returns the tournament's position among same-type definitions as a fraction in [0, 1]. The
	/// cache must be loaded and must contain the type, or the indexer throws.
	/// </summary>
	public float GetTournamentPrizeRating(TournamentInfo tournament)
	{
		var infos = new List<TournamentInfo>(m_tournamentInfos[tournament.Type]);
		// Sort order: gold-award tournaments first by ascending gold amount, then silver-award
		// ones by ascending silver amount, then the rest; ties break by name.
		infos.Sort((x, y) => 
		{ 
			bool xHasGold = x.Awards.ContainsKey(TournamentInfo.AwardType.Gold);
			bool yHasGold = y.Awards.ContainsKey(TournamentInfo.AwardType.Gold);
			if (xHasGold && !yHasGold)
			{
				return -1;
			}

			if (!xHasGold && yHasGold)
			{
				return 1;
			}

			if (xHasGold && yHasGold)
			{
				int xGold = x.Awards[TournamentInfo.AwardType.Gold];
				int yGold = y.Awards[TournamentInfo.AwardType.Gold];
				return xGold != yGold ? xGold.CompareTo(yGold) : x.Name.CompareTo(y.Name);
			}

			// Reached only when neither side has gold; silver-award ones come before the rest.
			bool xHasSilver = x.Awards.ContainsKey(TournamentInfo.AwardType.Silver);
			bool yHasSilver = y.Awards.ContainsKey(TournamentInfo.AwardType.Silver);
			if (xHasSilver != yHasSilver)
			{
				return xHasSilver ? -1 : 1;
			}

			if (xHasSilver && yHasSilver)
			{
				int xSilver = x.Awards[TournamentInfo.AwardType.Silver];
				int ySilver = y.Awards[TournamentInfo.AwardType.Silver];
				return xSilver != ySilver ? xSilver.CompareTo(ySilver) : x.Name.CompareTo(y.Name);
			}

			return x.Name.CompareTo(y.Name);
		});

		// Matches by Uid, so a definition whose Uid is not in the cache throws here.
		var info = infos.Find(t => t.Uid == tournament.Uid);
		if (info == null)
		{
			throw new Exception("Tournament with name = '" + tournament.Name + "', type = '" + tournament.Type + "' has not been found in list of tournaments. Probably Uid is wrong.");
		}

		var index = infos.IndexOf(info);
		// Example: five definitions with this one at index 2 give 2 / 4 = 0.5; a single definition
		// gives 0.
		return infos.Count > 1 ? ((float)index) / (infos.Count - 1) : 0f;
	}

	#endregion

	
	#endregion
}
