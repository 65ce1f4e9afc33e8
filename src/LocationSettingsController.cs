/*
 * Settings panel that edits the Level held by ML_SavedInfoHelper.runtime in place. OnEnable copies
 * the level's values into popups, the fight-time slider and toggles, and hooks the popup change
 * callbacks. The public Set methods write widget values back; most read UIToggle.current or
 * UIProgressBar.current, so they must run from that widget's change event. Start links day-night
 * time changes to the time slider through SetTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class LocationSettingsController : MonoBehaviour 
{
	public UISlider timeSlider;
	public UISlider rainSlider;
	public UISlider cameraShaderSlider;
	public UIToggle rainToggle;
	public UIToggle cameraShaderToggle;
	public PopupList fightMode;
	public UISlider fightTime;
	public UIToggle useBF;
	public UIToggle useAF;
	public UIToggle useAFRecovery;
	public UIToggle useAFWin;
	public UIToggle useAFLoose;
	public UIToggle useAFRecomendations;
	public UIToggle useBFRecomendations;
	public UIToggle useIFRecomendations;
	public UIToggle useLifebars;
	public UIToggle useEnemyLifebar;
	public UIToggle useProfileLifebar;
	public UIToggle useExitToMM;
	public UIToggle comebackToMM;

	public PopupList pointMMPopup;
	public PopupList pointFightPopup;

	/// <summary>
	/// Null until OnEnable finds a level; the guarded Set methods then do nothing, while SetPointMM
	/// and SetPointFight have no guard.
	/// </summary>
	private Level level;

	void Start()
	{
		if(LevelControllerNew.runtime != null)
		{
			LevelControllerNew.runtime.dayNight.timeChanged = SetTime;
		}
	}

	void OnEnable()
	{
		// Returning here leaves every widget showing its earlier values.
		if(ML_SavedInfoHelper.runtime == null || ML_SavedInfoHelper.runtime.level == null)
			return;
		level = ML_SavedInfoHelper.runtime.level;
		
		ScenePoints sp = null;
		ScenePoints mainSP = null;

		// Takes the point list of the level's own scene and of the "Main" scene; a "Main" scene with
		// no entry, or a scene with no point names, would fail below.
		sp = GlobalDataKeeper.runtime.scenePoints.FirstOrDefault(a => a.sceneName == level.sceneName);
		mainSP = GlobalDataKeeper.runtime.scenePoints.FirstOrDefault(a => a.sceneName == "Main");

		Debug.Log(mainSP);
		pointMMPopup.FillList(mainSP.pointNames);

		// A stored point is kept only if the scene still lists it; otherwise the first name is
		// selected.
		if(level.mlPointName != null && mainSP.pointNames.Contains(level.mlPointName))
			pointMMPopup.curValue = level.mlPointName;
		else
			pointMMPopup.curValue = mainSP.pointNames[0];

		pointMMPopup.itemChanged = SetPointMM;


		// Without points for the level's scene, the fight popup keeps its old list and gets no
		// callback.
		if(sp != null)
		{
			pointFightPopup.FillList(sp.pointNames);

			if(level.pointName != null && sp.pointNames.Contains(level.pointName))
				pointFightPopup.curValue = level.pointName;
			else
				pointFightPopup.curValue = sp.pointNames[0];

			pointFightPopup.itemChanged = SetPointFight;
		}

		List<string> names = new List<string>();
		foreach(FightMode fm in Enum.GetValues(typeof(FightMode))) {
			names.Add (fm.ToString());
		}
		fightMode.FillList(names);
		// Indexing by the enum value matches the name list only while FightMode values run 0, 1, 2
		// in declaration order.
		fightMode.curValue = names[(int)level.fightMode];
		fightMode.itemChanged = SetFightMode;

		// Maps fight time 10 to 200 onto 0 to 1; 105 gives 95 / 190 = 0.5.
		fightTime.value = (level.fightTime - 10f)/190f;

		
		useBF.value = level.useBFPanel;
		useAF.value = level.useAFPanel;
		useAFRecovery.value = level.useRecoveryPanel;
		useAFWin.value = level.useWinPanel;
		useAFLoose.value = level.useLoosePanel;
		useAFRecomendations.value = level.useAFRecommendationsPanel;
		useBFRecomendations.value = level.useBFRecommendationsPanel;
		useIFRecomendations.value = level.useIFRecommendationsPanel;
		useLifebars.value = level.useLifebars;
		useEnemyLifebar.value = level.useEnemyLifebar;
		useProfileLifebar.value = level.useProfileLifebar;
		useExitToMM.value = level.useExitToMMButton;
		comebackToMM.value = level.backToMMAfterWin;

	}

	public void SetFightMode (string curValue) 
	{	
		if(level == null)
			return;
		
		// Enum.Parse throws for a name outside FightMode; the popup is filled from the enum's own
		// names.
		FightMode m = (FightMode)Enum.Parse(typeof(FightMode), curValue);
		level.fightMode = m;
	}
	
	public void SetFightTime () 
	{	
		if(level == null)
			return;

		// Inverse of the mapping in OnEnable, rounded: slider 0.5 gives 0.5 * 190 + 10 = 105.
		level.fightTime = Mathf.RoundToInt(UIProgressBar.current.value*190f + 10f);
		UIProgressBar.current.GetComponent<NamedSlider>().value_lbl.text = level.fightTime.ToString();
	}
	
	public void SetPointMM (string curItem) 
	{	
		level.mlPointName = curItem;

		// Fighters are reparented only outside a fight.
		if(MapLevelsPanel.runtime != null && !MapLevelsPanel.isFight)
			MapLevelsPanel.runtime.ReparentFighters();
	}

	public void SetPointFight (string curItem) 
	{	
		level.pointName = curItem;
		// The camera switches to the point only when there is no map panel or a fight is running.
		if(MapLevelsPanel.runtime == null || MapLevelsPanel.isFight)
			CamerasController.runtime.ActivatePoint(curItem);
	}

	public void SetUseBF () 
	{	
		if(level == null)
			return;
		
		// Same pattern for each toggle below: the value comes from UIToggle.current, the toggle
		// that raised the event.
		level.useBFPanel = UIToggle.current.value;
	}
	
	public void SetUseAF () 
	{	
		if(level == null)
			return;
		
		level.useAFPanel = UIToggle.current.value;
	}
	
	public void SetUseAFRecovery () 
	{	
		if(level == null)
			return;

		level.useRecoveryPanel = UIToggle.current.value;
	}
	
	public void SetUseAFWin () 
	{	
		if(level == null)
			return;
		
		level.useWinPanel = UIToggle.current.value;
	}
	
	public void SetUseAFLoose () 
	{	
		if(level == null)
			return;

		level.useLoosePanel = UIToggle.current.value;
	}
	
	public void SetUseAFRecommendations () 
	{	
		if(level == null)
			return;
		
		level.useAFRecommendationsPanel = UIToggle.current.value;
	}
	
	public void SetUseBFRecommendations () 
	{	
		if(level == null)
			return;
		
		level.useBFRecommendationsPanel = UIToggle.current.value;
	}
	
	public void SetUseIFRecommendations () 
	{	
		if(level == null)
			return;
		
		level.useIFRecommendationsPanel = UIToggle.current.value;
	}
	
	public void SetUseLifebars () 
	{	
		if(level == null)
			return;
		
		level.useLifebars = UIToggle.current.value;
	}

	public void SetUseEnemyLifebar () 
	{	
		if(level == null)
			return;
		
		level.useEnemyLifebar = UIToggle.current.value;
	}
	
	public void SetUseProfileLifebar () 
	{	
		if(level == null)
			return;
		
		level.useProfileLifebar = UIToggle.current.value;
	}
	
	public void SetUseExitToMM () 
	{	
		if(level == null)
			return;
		
		level.useExitToMMButton = UIToggle.current.value;
	}
	
	public void SetUseComebackToMM () 
	{	
		if(level == null)
			return;
		
		level.backToMMAfterWin = UIToggle.current.value;
	}
	
	public void SetTime (float time) 
	{	
		// Slider shows the fraction of the day cycle; time 30 of a 120 cycle gives 0.25.
		timeSlider.value = time / LevelControllerNew.runtime.dayNight.dayCycleLength;
	}
}
