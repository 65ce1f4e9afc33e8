/*
 * Counts wins in bot duels toward a required total, listening to the game-won event only while the
 * task is unfinished. The handler drops its subscription when the total is reached and saves all
 * tasks after each counted win. Losses do not affect the count.
 */
using UnityEngine;

[System.Serializable]
public class WinNArenaFightsDailyTask: DailyTask 
{
	int 							m_targetFightsToWin;
	int 							m_fightsWon = 0;

	public WinNArenaFightsDailyTask(DailyTaskSettingsData settings): base(settings)
    {
    	m_targetFightsToWin = int.Parse(settings.Settings["RequiredWins"].ToString());
    }

    public WinNArenaFightsDailyTask():base()
    {}

    public override void Init()
    {
    	base.Init();

    	if(!IsCompleted())
		{
    		GameplayController.runtime.EventGameWon 		   += OnGameWon;	
		}
    }

    public override void DeInit ()
	{
    	if(!IsCompleted())
    		GameplayController.runtime.EventGameWon 			-= OnGameWon;	
		
    	base.DeInit();
	}

    public override bool IsCompleted ()
	{
		return m_fightsWon >= m_targetFightsToWin;
	}

	public override float GetProgress ()
	{
		// With 2 of 5 wins this returns 0.4.
		return Mathf.Clamp((float)m_fightsWon / (float)m_targetFightsToWin, 0f, 1f);
	}

	public override string GetProgressText ()
	{
		return string.Format("{0} / {1}", m_fightsWon, m_targetFightsToWin);
	}

	void OnGameWon()
	{
		// Wins in any other game mode are ignored and trigger no save.
		if(GameplayController.runtime.CurrentGameMode == GameplayController.GameMode.BotDuel)
		{
			++m_fightsWon;
			if(IsCompleted())
			{
				GameplayController.runtime.EventGameWon 			-= OnGameWon;
			}

			SingletonGameObject<DailyTasksController>.Instance.SaveTasks();
		}
	}
}
