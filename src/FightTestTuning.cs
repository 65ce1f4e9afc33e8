using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using System.Linq;

#if !DEVELOPMENT

public partial class FightTestTuning: MonoBehaviour
{
	public static FightTestTuning runtime;
	public TuningCorrection tunCor;
	public ProfileStatisticPanel profileStatsPanel;
	public AnalyzingOutput profileAnalyze;
	public AnalyzingOutput enemyAnalyze;

	public SelectCharacters select;

	public Transform profileGrid;
	public Transform enemyGrid;
	public Transform profilePrefab;
	public Transform enemyPrefab;

	public UILabel profileName;
	public UISlider profileClothMultiplyer;
	public UISlider profileHelmetMultiplyer;
	public UISlider profileShieldMultiplyer;
	public UISlider profileSwordMultiplyer;
	public UISlider profileClothSpeed;
	public UISlider profileHelmetSpeed;
	public UISlider profileShieldSpeed;
	public UISlider profileSwordSpeed;

	public UISlider profileSpeed;

	public UILabel silverCount,goldCount,realCount,medalCount,lifeCount,energyCount;

	BaseItem profileCloth,profileHelmet,profileShield,profileSword;

	public Transform enemyCombosGrid;
	public Transform enemyComboPrefab;

	public UILabel enemyName;
	public UISlider initHealth;
	public UISlider armour;
	public UISlider attack1Power;
	public UISlider shieldArmour;
	public UISlider speed;
	public UISlider scale;

	public UISlider actualArmour;
	public UISlider actualShieldArmour;
	public UISlider actualA1Power;
	public UISlider actualSpeed;

	public UISlider limitArmour;
	public UISlider limitShieldArmour;
	public UISlider limitA1Power;
	public UISlider limitSpeed;

	public UISlider blockRatio;
	public UISlider blockFrequency;
	public UISlider stayOnBlockMin;
	public UISlider stayOnBlockMax;
	public UISlider attackRatio;
	public UISlider attackFrequency;
	public UISlider attacksIgnoreRestrictRatio;
	public UISlider attacks1Ratio;
	public UISlider attacks2Ratio;
	public UISlider unbreakableAttacksRatio;
	public UISlider reactionRatio;
	public UISlider reactionIgnoreRestrictRatio;
	public UISlider reactionBlockRatio;
	public UISlider reactionAttackRatio;
	public UISlider reactionAttack1;
	public UISlider reactionAttack2;
	public UISlider useAIForceRatio;
	public UISlider restrictRatio;
	public UISlider maxSameAttacksPerOneTime;
	public UISlider maxAttacks1PerOneTime;
	public UISlider maxAttacks2PerOneTime;
	public UISlider maxBlockAttacksPerOneTime;
	public UISlider maxReactionAttacksPerOneTime;
	public UISlider missedHitsRatio,maxMissedHits;
	public UISlider mhBlockRatio,mhAttackRatio,mhReactionRatio,mhUseAIForce,maxMissedHitsB;
	public UISlider mhbAttackRatio,mhbReactionRatio,mhbUseAIForce,maxMissedHitsA;

	public UISlider actualBlockRatio;
	public UISlider actualBlockFrequency;
	public UISlider actualStayOnBlockMin;
	public UISlider actualStayOnBlockMax;
	public UISlider actualAttackRatio;
	public UISlider actualAttackFrequency;
	public UISlider actualAttacksIgnoreRestrictRatio;
	public UISlider actualAttacks1Ratio;
	public UISlider actualAttacks2Ratio;
	public UISlider actualUnbreakableAttacksRatio;
	public UISlider actualReactionRatio;
	public UISlider actualReactionIgnoreRestrictRatio;
	public UISlider actualReactionBlockRatio;
	public UISlider actualReactionAttackRatio;
	public UISlider actualReactionAttack1;
	public UISlider actualReactionAttack2;
	public UISlider actualUseAIForceRatio;
	public UISlider actualRestrictRaio;
	public UISlider actualMaxSameAttacksPerOneTime;
	public UISlider actualMaxAttacks1PerOneTime;
	public UISlider actualMaxAttacks2PerOneTime;
	public UISlider actualMaxBlockAttacksPerOneTime;
	public UISlider actualMaxReactionAttacksPerOneTime;
	public UISlider actualMissedHitsRatio,actualMaxMissedHits;
	public UISlider actualMhBlockRatio,actualMhAttackRatio,actualMhReactionRatio,actualMhUseAIForce,actualMaxMissedHitsB;
	public UISlider actualMhbAttackRatio,actualMhbReactionRatio,actualMhbUseAIForce,actualMaxMissedHitsA;

	public UISlider limitBlockRatio;
	public UISlider limitBlockFrequency;
	public UISlider limitStayOnBlockMin;
	public UISlider limitStayOnBlockMax;
	public UISlider limitAttackFrequency;
	public UISlider limitAttackRatio;
	public UISlider limitAttacksIgnoreRestrictRatio;
	public UISlider limitAttacks1Ratio;
	public UISlider limitAttacks2Ratio;
	public UISlider limitUnbreakableAttacksRatio;
	public UISlider limitReactionRatio;
	public UISlider limitReactionIgnoreRestrictRatio;
	public UISlider limitReactionBlockRatio;
	public UISlider limitReactionAttackRatio;
	public UISlider limitReactionAttack1;
	public UISlider limitReactionAttack2;
	public UISlider limitUseAIForceRatio;
	public UISlider limitRestrictRatio;
	public UISlider limitMaxSameAttacksPerOneTime;
	public UISlider limitMaxAttacks1PerOneTime;
	public UISlider limitMaxAttacks2PerOneTime;
	public UISlider limitMaxBlockAttacksPerOneTime;
	public UISlider limitMaxReactionAttacksPerOneTime;
	public UISlider limitMissedHitsRatio,limitMaxMissedHits;
	public UISlider limitMhBlockRatio,limitMhAttackRatio,limitMhReactionRatio,limitMhUseAIForce,limitMaxMissedHitsB;
	public UISlider limitMhbAttackRatio,limitMhbReactionRatio,limitMhbUseAIForce,limitMaxMissedHitsA;

	public UISlider analyzeTimeMult;
	public UISlider timeStep;

	public UISlider corrStatCoef;

	public UISlider healthLimitCorrection;

	public UIToggle isTwoHanded;
	public UIToggle showFakeControl;
	public UIToggle showGameplayControl;
	public UIToggle aiCompute;
	public UIToggle aiActiveGP;
	public UIToggle aiPassiveGP;
	public UIToggle aiBFAnalyzeGP;
	public UIToggle isAnalyzingProfileGP;

	public UISlider maxPercentToCorrect;
	public UISlider corrTimestep;
	public UISlider corrStartDelay;
	public UISlider analyzeStartDelay;
	public UISlider timeForMoveActualToLimit;
	public UISlider timeStepForMovingActual;

	public UISlider profileHealth;
	public UISlider enemyHealth;

	public UILabel profileRating;
	public UILabel enemyRating;

	public UISlider profileRating_slider;
	public UISlider enemyRating_slider;

	public UIToggle isAutorestart;
	public UIToggle givePrizeToProfile;
	public UIToggle doBFActions;
	public UIToggle doAFActions;
	public UIToggle useRecover;
	public UIToggle recoverForSilver;
	public UIToggle recoverForGold;
	public UIInput recoverPrice;
	public UISlider recoverTime;
	public UISlider recoverLife;
	public UISlider bottleHealthValue;
	public UISlider bottleEnergyValue;
	public UISlider maxDamageIdle;
	public UISlider maxDamageBlock, koeffBlock, koeffBlockAttack;
	public UISlider maxSpeed;
	public UISlider frequencyBaseTime;
	public UILabel fightCurTime;

	public UISlider averageDamageDo_profile;
	public UISlider averageDamageDo_enemy;
	public UISlider averageDamageTakeInBlock_profile;
	public UISlider averageDamageTakeInBlock_enemy;

	public UISlider ruleBF1_k, ruleBF2_overallTime, ruleBF2_looses;
	public UIToggle ruleBF2_useCorrectSource;
	public UISlider ruleBF2_correctSourcePercent;
	public UIToggle ruleBF2_abs;
	public UIToggle ruleBF2_useRule7;

	public UISlider rule1_k, rule2_k;
	public UIToggle rule2_compAFreq, rule2_compAFreqS;
	public UIToggle rule2_compA1R, rule2_compA1RS;
	public UIToggle rule2_compA2R, rule2_compA2RS;
	public UIToggle rule2_compBAFreq, rule2_compBAFreqS;

	public UISlider rule7_healthLimit;
	public UISlider rule7_maxPercentCorrectForSource;
	public UISlider rule7_timeForMoveCurrentToLimit;
	public UISlider rule7_k;

	bool profileReinited = false;

	FTDCP_Panels curPanel;

	[HideInInspector]
	public BaseProfile profile;
	[HideInInspector]
	public BaseEnemy enemy;

	public int curEnemyNum;

	bool isEnemiesFilling;
	bool isProfilesFilling;
	bool wasFilling;

	BaseEnemy enemyChosen;
	BaseProfile profileChosen;

	public ListItem curEnemy;
	public ListItem curProfile;

	bool needToCheck;

	public bool isLogWorks;
	public UIToggle logWorksToggle;

	public UISlider koef_Common;
	public UISlider koef_Level;

	public UIToggle profileFirstToggle;
	public UIToggle enemyFirstToggle;
	public UIToggle capsToggle;

	public GestureParamsTuning paramsTuning;

	public UISlider offsetSlider;
	public UILabel dbVersion;
	public UIToggle showNotifications;
	public UILabel levelName;
	public UIInput profileNameInput;

	bool wasProfileDeleted;

	public bool isEnabled;

	bool wasPanelsInit;

	public int curProfileNum = -1;

	bool shouldReload = true;

	List<UIToggle> enemies = new List<UIToggle>();
	List<UIToggle> profiles = new List<UIToggle>();

	void Awake()
	{
		enemy=null;
		profile=null;

		runtime=this;
	}

	public void SetEnable()
	{
		select=SelectCharacters.runtime;

		capsToggle.value=GameplayController.runtime.caps;

		Enable();
		GameplayController.runtime.timeChanged=TimeChanged;

		enemyHealth.onDragFinished=OnChangeEnemyHealthEnded;
		profileHealth.onDragFinished=OnChangeProfileHealthEnded;
	}

	void OnDestroy()
	{
		if(GameplayController.runtime!=null)
			GameplayController.runtime.timeChanged=null;
	}

	public void TimeChanged()
	{
		fightCurTime.text=GameplayController.runtime.currentFightTime.ToString("F2");
	}

	public void Enable()
	{
		curProfileNum=-1;

		paramsTuning.Init();

		FillLists();
		InitPanels();

		tunCor.Init();
	}

	public void FillLists()
	{
		if(!wasFilling)
		{
			wasFilling=true;

			StartCoroutine("FillEnemies");
			StartCoroutine("FillProfiles");
		}
	}

	void OnEnable()
	{
		isEnabled=true;

		GlobalDataKeeper.runtime.ClearShown();
	}

	void OnDisable()
	{
		isEnabled=false;
	}

	public void CheckSelected()
	{
		if(UIToggle.current.value)
		{
			GameplayController.runtime.gpInterface.gpii.touchPanel.SetActive(false);

			profileStatsPanel.UpdateStats();

			if(enemies.Count==0 || !UIToggle.current.value)
				return;

			shouldReload=false;

			needToCheck=true;
		}
		else
			GameplayController.runtime.gpInterface.gpii.touchPanel.SetActive(true);
	}

	void Update()
	{
		if(select==null)
			select=SelectCharacters.runtime;

		if(select.enemy==null)
			return;

		if(!needToCheck && !shouldReload)
			shouldReload=true;

		if(needToCheck && enemies[0].gameObject.activeInHierarchy)
		{
			shouldReload=false;

			for(int i=0;i<enemies.Count;i++)
				enemies[i].value=false;

			for (int i = 0; i < profiles.Count; i++)
				profiles[i].value=false;

			var choe=enemies.FirstOrDefault(a=>a.GetComponentInChildren<UILabel>().text==select.enemy.enemy.enemyName);

			if(choe!=null)
				choe.value=true;

			choe=profiles.FirstOrDefault(a=>a.GetComponentInChildren<UILabel>().text==select.profile.profile.playerName);

			if(choe!=null)
				choe.value=true;

			needToCheck=false;
		}

		if(wasFilling && !isEnemiesFilling && !isProfilesFilling)
			wasFilling=false;
	}

	IEnumerator FillEnemies()
	{
		yield return new WaitForSeconds(0.5f);

		shouldReload=false;
		isEnemiesFilling=true;

		Transform chosenChild=null;

		for(int i = enemyGrid.childCount-1;i >= 0;i--)
		{
			DestroyImmediate(enemyGrid.GetChild(i).gameObject);
		}

		enemies.Clear();

		bool isShown=false;

		for(int i=0;i<GlobalDataKeeper.runtime.enemies.Count;i++)
		{
			Transform trans=(Transform)Instantiate(enemyPrefab);
			trans.parent=enemyGrid;
			trans.localScale=Vector3.one;
			trans.localPosition=Vector3.zero;

			trans.GetComponent<UIToggle>().startsActive=false;
			trans.GetComponent<UIToggle>().group=330;

			if(!enemies.Contains(trans.GetComponent<UIToggle>()))
				enemies.Add(trans.GetComponent<UIToggle>());

			EventDelegate.Add(trans.GetComponent<UIToggle>().onChange,OnEnemyChosen);

			if((select.enemy.enemy!=null && !MenuControllerEditor.runtime.isML && GlobalDataKeeper.runtime.enemies[i].enemyName==select.enemy.enemy.enemyName) ||
			   (MenuControllerEditor.runtime.isML && ML_SavedInfoHelper.runtime.level!=null && ML_SavedInfoHelper.runtime.level.enemyName!=null && GlobalDataKeeper.runtime.enemies[i].enemyName==ML_SavedInfoHelper.runtime.level.enemyName))
			{
				trans.GetComponent<UIToggle>().value=true;
				isShown=true;
				chosenChild=trans;

				enemy=GlobalDataKeeper.runtime.enemies[i];
			}

			trans.gameObject.GetComponent<UIDragScrollView>().scrollView=enemyGrid.parent.GetComponent<UIScrollView>();

			trans.GetComponent<ListItem>().lbl.text=GlobalDataKeeper.runtime.enemies[i].enemyName;

			var en=GlobalDataKeeper.runtime.enemies[i];

			var enemyRating=en.GetRating();

			trans.GetComponent<ListItem>().value_lbl.text=Mathf.RoundToInt(enemyRating).ToString();
			trans.name=i+"";

			if(i%3==0)
				yield return null;
		}

		if(!isShown && enemyGrid.childCount>0)
		{
			enemyGrid.GetChild(0).GetComponent<UIToggle>().value=true;
			chosenChild=enemyGrid.GetChild(0);
		}

		ListUtility.Reposition(enemyGrid,true);

		if(chosenChild!=null)
			ListUtility.ScrollToItem(chosenChild);

		isEnemiesFilling=false;

		shouldReload=true;
	}

	public void CloneEnemy()
	{
		string n=enemy.enemyName;
        n = ListUtility.GetNewName(Compare, enemyName.text);

		var clone=new BaseEnemy(enemy);
		clone.enemyName=n;

		GlobalDataKeeper.runtime.enemies.Add(clone);

		select.enemy.enemy=clone;
		if(ML_SavedInfoHelper.runtime.level!=null)
			ML_SavedInfoHelper.runtime.level.enemyName=clone.enemyName;

		StartCoroutine("FillEnemies");

		if(MenuControllerEditor.runtime.isDeveloper)
			SelectCharacters.runtime.StartFill();
	}

	public bool Compare(string str)
	{
		return GlobalDataKeeper.runtime.enemies.FirstOrDefault(a=>a.enemyName==str)==null;
	}

	public void DelEnemy()
	{
		if(GlobalDataKeeper.runtime.enemies.Count==1)
			return;

		GlobalDataKeeper.runtime.enemies.RemoveAt(curEnemyNum);

		StartCoroutine("FillEnemies");

		if(MenuControllerEditor.runtime.isDeveloper)
			SelectCharacters.runtime.StartFill();
	}

	void ChangeEnemyRatings()
	{
		int c=enemyGrid.childCount;

		for(int i=c-1;i>=0;i--)
		{
			enemyGrid.GetChild(i).GetComponent<ListItem>().value_lbl.text=Mathf.RoundToInt(GlobalDataKeeper.runtime.enemies[int.Parse(enemyGrid.GetChild(i).name)].GetRating()).ToString();
		}
	}

	void ChangeProfileRatings()
	{
		int c=profileGrid.childCount;

		for(int i=c-1;i>=0;i--)
		{
			profileGrid.GetChild(i).GetComponent<ListItem>().value_lbl.text=Mathf.RoundToInt(GlobalDataKeeper.runtime.players[int.Parse(profileGrid.GetChild(i).name)].GetRating()).ToString();
		}
	}

	public void OnEnemyChosen()
	{
		if(UIToggle.current.value)
		{
			if(StaticVariables.enableDebugLogs)
				Debug.Log("CHOSEN ENEMY");

			curEnemy=UIToggle.current.GetComponent<ListItem>();

			ListUtility.ScrollToItem(UIToggle.current.transform);

			curEnemyNum=int.Parse(UIToggle.current.gameObject.name);

			if(SelectCharacters.runtime!=null && SelectCharacters.runtime.enemyGrid!=null)
			{
				var child=SelectCharacters.runtime.enemyGrid.FindChild(UIToggle.current.gameObject.name);

				if(child!=null)
					child.GetComponent<UIToggle>().value=true;

				for(int i=0;i<SelectCharacters.runtime.enemyGrid.childCount;i++)
				{
					SelectCharacters.runtime.enemyGrid.GetChild(i).GetComponent<UIToggle>().optionCanBeNone=true;

					if(SelectCharacters.runtime.enemyGrid.GetChild(i).name!=UIToggle.current.gameObject.name)
						SelectCharacters.runtime.enemyGrid.GetChild(i).GetComponent<UIToggle>().value=false;

					SelectCharacters.runtime.enemyGrid.GetChild(i).GetComponent<UIToggle>().optionCanBeNone=false;
				}
			}

			enemyChosen=GlobalDataKeeper.runtime.enemies[int.Parse(UIToggle.current.gameObject.name)];

			UIToggle.current=null;

			if(shouldReload)
				GlobalDataKeeper.runtime.SetLoading(true,ChooseEnemy,LoadingPanelController.LoadingPanelType.Global, false);
			else
				ChooseEnemy();
		}
	}

	public void ChooseEnemy()
	{
		if(shouldReload)
		{
			if (GameplayController.runtime.isFighting || GameplayController.runtime.isFightStarting || GameplayController.runtime.isFightPreparing)
			{
				FightAnimations.runtime.StopGP();

				if(GameplayController.runtime.autoRestart)
					GlobalDataKeeper.runtime.loadingPanelBeforeHiding+=FightTestEditor.runtime.ClickContinue;

			}

			var chosenProfile=select.profile.profile;
			select.enemy.DeleteCharacter(true);
			select.profile.DeleteCharacter(true);
			select.enemy.enemy=enemyChosen;
			select.enemy.StopLoading();
			select.profile.StopLoading();
			select.profile.profile=chosenProfile;
			select.enemy.StartLoading_panel(false);
			GlobalDataKeeper.runtime.loadingPanelBeforeHiding += ()=>
			  {
				select.profile.StartLoading_panel(false);
			  };
		}

		enemy=new BaseEnemy(select.enemy.enemy);

		if(MapLevelsPanel.runtime.chosenLevel is Level && ((Level)(MapLevelsPanel.runtime.chosenLevel)).enemyName!=enemy.enemyName)
			((Level)(MapLevelsPanel.runtime.chosenLevel)).enemyName=enemy.enemyName;

		GameplayController.runtime.fighters.enemyFighter.InitStats();

		SetAverageDamages();

		if(shouldReload || MapLevelsPanel.runtime!=null && !MapLevelsPanel.isFight)
			GlobalDataKeeper.runtime.SetLoading(false,EnemyLoaded,LoadingPanelController.LoadingPanelType.Global, false);
		else
			UpdateEnemyInfo();
	}

	public void EnemyLoaded()
	{
		if(GameplayController.runtime!=null && GameplayController.runtime.fighters!=null)
		{
			GameplayController.runtime.fighters.enemyFighter.Init();
		}

		UpdateEnemyInfo();
	}

	public void SetAverageDamages()
	{
		if(profile==null || GameplayController.runtime.fighters.enemyFighter==null)
			return;

		UIProgressBar.current=null;

		float averageUse=0f;
		float averageBlock=0f;
		int count=0;

		for (int i = 0; i < GameplayController.runtime.fighters.enemyFighter.enemyStats.animSets.Count; i++)
		{
			if(GameplayController.runtime.fighters.enemyFighter.enemyStats.have[i])
			{
				var animSet=GlobalDataKeeper.runtime.animSet.FirstOrDefault(a=>a.setName==GameplayController.runtime.fighters.enemyFighter.enemyStats.animSets[i]);

				if(animSet==null)
					continue;

				if((int)animSet.animType==5)
				{
					if((animSet.modeTag==1 && !GameplayController.runtime.fighters.enemyFighter.enemyStats.isTwoHand)
					   || (animSet.modeTag==2 && GameplayController.runtime.fighters.enemyFighter.enemyStats.isTwoHand))
					{
						if(GameplayController.runtime.math==null)
							GameplayController.runtime.Init();

						averageUse+=GameplayController.runtime.math.CountDamage(CharState.Idle,animSet,CharState.Attack,true);
						averageBlock+=GameplayController.runtime.math.CountDamage(CharState.Block,animSet,CharState.Attack,true);
						count++;
					}
				}
			}
		}

		averageUse/=count;
		averageBlock /= count;

		averageDamageDo_enemy.value=averageUse/GameplayController.runtime.maxDamageIdle;
		averageDamageTakeInBlock_profile.value=averageBlock/GameplayController.runtime.maxDamageBlock;

		averageUse=0f;
		averageBlock=0f;
		count=0;

		for (int i = 0; i < profile.itemsBought.Length; i++)
		{
			if(profile.itemsBought[i].ItemType==ItemType.Ability)
			{
				var animSet=GlobalDataKeeper.runtime.animSet.FirstOrDefault(a=>profile.itemsBought[i].ability.animationSetName.Contains(a.setName));

				if(animSet!=null)
				{
					if((int)animSet.animType==5)
					{
						averageUse+=GameplayController.runtime.math.CountDamage(CharState.Idle,animSet,CharState.Attack,true);
						averageBlock+=GameplayController.runtime.math.CountDamage(CharState.Block,animSet,CharState.Attack,true);
						count++;
					}

					averageUse+=GameplayController.runtime.math.CountDamage(CharState.Idle,animSet,CharState.Attack,false);
					averageBlock+=GameplayController.runtime.math.CountDamage(CharState.Block,animSet,CharState.Attack,false);
					count++;
				}
			}
		}

		averageUse/=count;
		averageBlock /= count;

		averageDamageDo_profile.value=averageUse/GameplayController.runtime.maxDamageIdle;
		averageDamageTakeInBlock_enemy.value=averageBlock/GameplayController.runtime.maxDamageBlock;
	}

	public void SetAverageDamageDoProfile()
	{
		UIProgressBar.current.GetComponent<NamedSlider>().value_lbl.text=(UIProgressBar.current.value*GameplayController.runtime.maxDamageIdle).ToString("F2");
	}

	public void SetAverageDamageDoEnemy()
	{
		UIProgressBar.current.GetComponent<NamedSlider>().value_lbl.text=(UIProgressBar.current.value*GameplayController.runtime.maxDamageIdle).ToString("F2");
	}

	public void SetAverageDamageTakeProfile()
	{
		UIProgressBar.current.GetComponent<NamedSlider>().value_lbl.text=(UIProgressBar.current.value*GameplayController.runtime.maxDamageBlock).ToString("F2");
	}

	public void SetAverageDamageTakeEnemy()
	{
		UIProgressBar.current.GetComponent<NamedSlider>().value_lbl.text=(UIProgressBar.current.value*GameplayController.runtime.maxDamageBlock).ToString("F2");
	}

	IEnumerator FillProfiles()
	{
		shouldReload=false;
		isProfilesFilling=true;

		Transform chosenChild=null;

		for(int i = profileGrid.childCount-1;i >= 0;i--)
		{
			DestroyImmediate(profileGrid.GetChild(i).gameObject);
		}

		profiles.Clear();

		bool isShown=false;

		for(int i=0;i<GlobalDataKeeper.runtime.players.Count;i++)
		{
			if(StaticVariables.enableDebugLogs)
				Debug.Log("ADD "+GlobalDataKeeper.runtime.players[i].playerName);

			Transform trans=(Transform)Instantiate(profilePrefab);
			trans.parent=profileGrid;
			trans.localScale=Vector3.one;
			trans.localPosition=Vector3.zero;

			trans.GetComponent<UIToggle>().startsActive=false;
			trans.GetComponent<UIToggle>().group=350;

			if(!profiles.Contains(trans.GetComponent<UIToggle>()))
				profiles.Add(trans.GetComponent<UIToggle>());

			EventDelegate.Add(trans.GetComponent<UIToggle>().onChange,OnProfileChosen);

			if((object)GlobalDataKeeper.runtime.players[i]==(object)GlobalDataKeeper.runtime.selectedProfile)
			{
				trans.GetComponent<UIToggle>().startsActive=true;
				isShown=true;
				chosenChild=trans;

				profile=GlobalDataKeeper.runtime.players[i];
			}

			if(GlobalDataKeeper.runtime.selectedProfile==null && i==0)
			{
				trans.GetComponent<UIToggle>().startsActive=true;
				isShown=true;
				chosenChild=trans;

				profile=GlobalDataKeeper.runtime.players[i];
			}

			trans.gameObject.GetComponent<UIDragScrollView>().scrollView=profileGrid.parent.GetComponent<UIScrollView>();

			trans.GetComponent<ListItem>().lbl.text=GlobalDataKeeper.runtime.players[i].playerName;

			var pr=GlobalDataKeeper.runtime.players[i];

			var profileRating=pr.GetRating();

			trans.GetComponent<ListItem>().value_lbl.text=Mathf.RoundToInt(profileRating).ToString();
			trans.name=i+"";

			if(i%7==0)
				yield return null;
		}

		if(!isShown && profileGrid.childCount>0)
		{
			profileGrid.GetChild(0).GetComponent<UIToggle>().startsActive=true;
			chosenChild=profileGrid.GetChild(0);
		}

		ListUtility.Reposition(profileGrid,true);

		if(chosenChild!=null)
			ListUtility.ScrollToItem(chosenChild);

		isProfilesFilling=false;

		shouldReload=true;

		if(MainPanelProfilesList.runtime!=null)
			MainPanelProfilesList.runtime.RefreshView();
	}
}

#endif
