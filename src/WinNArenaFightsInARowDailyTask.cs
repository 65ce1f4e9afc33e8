/*
 * Tracks a streak of consecutive bot-duel wins: each win raises the counter, and a lost bot duel
 * resets it to zero. Both handlers are attached in Init while the streak target is unmet. Reaching
 * the target detaches both handlers, so later losses can no longer undo completion.
 */
using UnityEngine;

[System.Serializable]
public class WinNArenaFightsInARowDailyTask: DailyTask {
	int 							m_targetFightsToWin;
	int 							m_fightsWon = 0;

	public WinNArenaFightsInARowDailyTask(DailyTaskSettingsData settings): base(settings)
    {
    	m_targetFightsToWin = int.Parse(settings.Settings["RequiredWins"].ToString());
    }

    public WinNArenaFightsInARowDailyTask():base()
    {}

    public override void Init()
    {
    	base.Init();

    	if(!IsCompleted())
		{
    		GameplayController.runtime.EventGameWon 		   += OnGameWon;	
    		GameplayController.runtime.EventGameLost 		   += OnGameLost;	
		}
    }

    public override void DeInit ()
	{
    	// Both handlers are removed together because this class only attaches and detaches them as
    	// a pair.
    	if(!IsCompleted())
    	{
    		GameplayController.runtime.EventGameLost 				-= OnGameLost;	
    		GameplayController.runtime.EventGameWon 				-= OnGameWon;	
    	}
    		
		
    	base.DeInit();
	}

    public override bool IsCompleted ()
	{
		return m_fightsWon >= m_targetFightsToWin;
	}

	public override float GetProgress ()
	{
		return Mathf.Clamp((float)m_fightsWon / (float)m_targetFightsToWin, 0f, 1f);
	}

	public override string GetProgressText ()
	{
		return string.Format("{0} / {1}", m_fightsWon, m_targetFightsToWin);
	}

	void OnGameWon()
	{
		if(GameplayController.runtime.CurrentGameMode == GameplayController.GameMode.BotDuel)
		{
			++m_fightsWon;
			if(IsCompleted())
			{
				GameplayController.runtime.EventGameWon 			-= OnGameWon;
				GameplayController.runtime.EventGameLost 			-= OnGameLost;
			}


			SingletonGameObject<DailyTasksController>.Instance.SaveTasks();
		}
	}

	void OnGameLost()
	{
		if(GameplayController.runtime.CurrentGameMode == GameplayController.GameMode.BotDuel)
		{
			// For example, with a target of 3, wins one and two followed by a loss bring the
			// counter back to 0, so three fresh wins are needed.
			m_fightsWon = 0;
			SingletonGameObject<DailyTasksController>.Instance.SaveTasks();
		}
	}
}
