/*
 * Counts bot duels started in a tournament whose silver price equals the configured stake, toward
 * a required number of fights. The start-event handler is attached in Init only while the task is
 * unfinished. It detaches itself when the count reaches the target, and all tasks are saved
 * through the controller after each counted fight.
 */
using UnityEngine;

[System.Serializable]
public class FightNTimesOnKStakeDailyTask: DailyTask
{
	int 							m_targetSilverStake;
	int 							m_targetFights;
	int 							m_fightsPlayed = 0;

	public FightNTimesOnKStakeDailyTask(DailyTaskSettingsData settings): base(settings)
    {
    	m_targetFights = int.Parse(settings.Settings["RequiredFights"].ToString());
    	m_targetSilverStake = int.Parse(settings.Settings["RequiredStake"].ToString());
    }

    public FightNTimesOnKStakeDailyTask():base()
    {}

    public override void Init()
    {
    	base.Init();

    	if(!IsCompleted())
		{
    		GameplayController.runtime.EventGameStarted 		   += OnGameStarted;	
		}
    }

    public override void DeInit ()
	{
    	if(!IsCompleted())
    		GameplayController.runtime.EventGameStarted 			-= OnGameStarted;	
		
    	base.DeInit();
	}

    public override bool IsCompleted ()
	{
		return m_fightsPlayed >= m_targetFights;
	}

	public override float GetProgress ()
	{
		// Returns the share of fights played, clamped to the range 0 to 1; for example, 1 of 4
		// fights gives 0.25.
		return Mathf.Clamp((float)m_fightsPlayed / (float)m_targetFights, 0f, 1f);
	}

	public override string GetProgressText ()
	{
		return string.Format("{0} / {1}", m_fightsPlayed, m_targetFights);
	}

    void OnGameStarted()
	{
		if(GameplayController.runtime.CurrentGameMode == GameplayController.GameMode.BotDuel)
		{
			var tournament = IWService<TournamentsService, ITournamentsManager>.Instance.Manager.ActiveTournament;
			// A tournament without a silver price entry never counts. With a target stake of 100,
			// a silver price of 100 counts and 200 does not.
			if(tournament.Price.ContainsKey(TournamentInfo.PriceType.Silver) && tournament.Price[TournamentInfo.PriceType.Silver] == m_targetSilverStake)
			{
				++m_fightsPlayed;
				if(IsCompleted())
				{
					GameplayController.runtime.EventGameStarted 			-= OnGameStarted;
				}

				SingletonGameObject<DailyTasksController>.Instance.SaveTasks();
			}
		}
	}
}
