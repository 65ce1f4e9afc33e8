/*
 * Marks a one-shot daily task done the first time the chicken controller raises its static kill
 * event, then detaches the handler and saves all tasks.
 */
using UnityEngine;
using Server;
using System;

[Serializable]
public sealed class KillTheChickenDailyTask: DailyTask
{
	bool 							m_chickenKilled = false;

	public KillTheChickenDailyTask(DailyTaskSettingsData settings): base(settings)
    {
    	
    }

    public KillTheChickenDailyTask():base()
    {}

    public override void Init()
    {
    	base.Init();

    	if(!IsCompleted())
    	{
    		ChickenController.EventChickenKilled 		   += OnChickenKilled;	
    	}
    }

    public override void DeInit ()
	{
    	// Skipped once done, since OnChickenKilled has already detached itself.
    	if(!IsCompleted())
    		ChickenController.EventChickenKilled 		-= OnChickenKilled;	
		
    	base.DeInit();
	}

    public override bool IsCompleted ()
	{
		return m_chickenKilled;
	}

	public override float GetProgress ()
	{
		return m_chickenKilled ? 1f : 0f;
	}

	public override string GetProgressText ()
	{
		// Both labels are localization keys resolved through Localize.
		return m_chickenKilled ? "LabelCompleted".Localize() : "LabelChickenIsStillBreathing".Localize();
	}

	void OnChickenKilled()
	{
		m_chickenKilled = true;
		// Detaching here keeps later kills from saving again.
		ChickenController.EventChickenKilled 		   		-= OnChickenKilled;	
		SingletonGameObject<DailyTasksController>.Instance.SaveTasks();
	}
}
