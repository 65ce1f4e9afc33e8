/*
 * Counts LAN duels toward a daily target. Init attaches OnGameStarted to the game-start event only
 * while the task is unfinished. Each start in LANDuel mode raises the counter and saves all tasks.
 * Once the target is reached, the handler detaches itself.
 */
using UnityEngine;

[System.Serializable]
public class FightInLanNTimesDailyTask: DailyTask {
	int 							m_targetFights;
	int 							m_fightsPlayed = 0;

	public FightInLanNTimesDailyTask(DailyTaskSettingsData settings): base(settings)
    {
    	// A non-numeric setting value makes int.Parse throw here.
    	m_targetFights = int.Parse(settings.Settings["RequiredFights"].ToString());
    }

    public FightInLanNTimesDailyTask():base()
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
    	// Only unsubscribe while unfinished, because on completion OnGameStarted has already
    	// removed itself.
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
		return Mathf.Clamp((float)m_fightsPlayed / (float)m_targetFights, 0f, 1f);
	}

	public override string GetProgressText ()
	{
		return string.Format("{0} / {1}", m_fightsPlayed, m_targetFights);
	}
		

    void OnGameStarted()
	{
		if(GameplayController.runtime.CurrentGameMode == GameplayController.GameMode.LANDuel)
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
