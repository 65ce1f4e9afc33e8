/*
 * Serializable snapshot of gameplay settings. Reinit copies tuning values and flags from a
 * GameplayController, including the AI flags and fighter names found through its fighters. Clear
 * resets the fields to fixed defaults. Neither method calls the other, so any field a method does
 * not write keeps whatever value it held before.
 */
using UnityEngine;

[System.Serializable]
public class GameplayInfo  {
	public float gamePlaySpeed=1f;
	public bool isComputeAI;
	public float koef_Common=1f;
	public string profileName=string.Empty;
	public string enemyName=string.Empty;
	/// <summary>
	/// Determine the AI settings for this enemyName.
	/// </summary>
	public bool isAIActive;
	public bool isAIPassive;
	public bool isFightTimed;
	/// <summary>
	/// Fight length: Reinit fills it from the controller's fightTimeLimit, and Clear sets it to 60.
	/// </summary>
	public float fightTime; 
	public bool shouldAnalyzeProfile;
	public bool isBFCorrectEnemyTweaks;
	public bool showNotifications;
	public bool isAutorestarting;

	/// <summary>
	/// Reinit never writes this flag or the next two, so only the initial defaults and Clear set
	/// them.
	/// </summary>
	public bool isMLNotifications;
	public bool isMLChangeCurrentLevelAfterWin;
	public bool isStatsModuleEnabled;
	public bool isGetPrizes;	
	public bool isRecoverUsing;
	public int timeToRecover;
	public int priceToRecover;
	public bool isNeedSilverForRecover;
	public int lifePercentToRecover;
	public float healthPotionValue;
	public float energyPotionValue;
	public float maxDamageIdle;
	public float maxDamageBlock;
	public float k_Block;
	public float k_BlockAttack;
	public bool isAFUsing;
	public bool isBFUsing;
	public int frequencyBaseTime = 120;
	public float maxSpeed = 1f;

	public float epsilonBlock; /// for Block
	public float timeToDetectBlock; //for Block

	/// <summary>
	/// The easy gestures enabled.
	/// </summary>
	public bool easyGesturesEnabled  ;
	public float easyGesturesStartingTime = 0.5f;
	public float endGestureTouchRadius = 0.2f  ;
	public float endGestureTouchTime = 0.1f;
	public float blockFollowPercent=0.5f;
    public GameplayInfo()
    {

    }
    /// <summary>
    /// Copies settings from contr field by field. The AI flags and the two names are read only when
    /// contr.fighters is set. Otherwise isAIActive, isAIPassive, isBFCorrectEnemyTweaks, enemyName
    /// and profileName keep their previous values.
    /// </summary>
    public void Reinit(GameplayController contr)
    {
        epsilonBlock = contr.epsilonBlock;
        timeToDetectBlock = contr.timeToDetectBlock;

        easyGesturesEnabled = contr.easyGesturesEnabled;
        easyGesturesStartingTime = contr.easyGesturesStartingTime;
        endGestureTouchRadius = contr.endGestureTouchRadius;
        endGestureTouchTime = contr.endGestureTouchTime;

        blockFollowPercent = contr.blockFollowPercent;

        maxSpeed = contr.maxSpeed;
        frequencyBaseTime = contr.frequencyBaseTime;
        isRecoverUsing = contr.isRecoverUsing;
        timeToRecover = contr.timeToRecover;
        priceToRecover = contr.priceToRecover;
        isNeedSilverForRecover = contr.isNeedSilverForRecover;
        lifePercentToRecover = contr.lifePercentToRecover;
        healthPotionValue = contr.healthPotionValue;
        energyPotionValue = contr.energyPotionValue;
		maxDamageIdle = contr.maxDamageIdle;
		maxDamageBlock = contr.maxDamageBlock;
		k_Block=contr.k_Block;
		k_BlockAttack=contr.k_BlockAttack;
		isGetPrizes = contr.isGetPrizes;
		isAFUsing = contr.isAFUsing;
		isBFUsing = contr.isBFUsing;
        isComputeAI = contr.isComputeAI;
        isFightTimed = contr.isFightTimed;
        fightTime = contr.fightTimeLimit;
		shouldAnalyzeProfile =contr.shouldAnalyzeProfile;
		if (contr.fighters != null)
		{
			isAIActive = contr.fighters.enemyFighter.ai.isRTAI_active;
			isAIPassive = contr.fighters.enemyFighter.ai.isRTAI_passive;
			isBFCorrectEnemyTweaks=contr.fighters.enemyFighter.ai.isBFCorrectEnemyTweaks;
			// Each name is copied only when both the wrapper and its inner object exist, so a
			// missing enemy or profile leaves the old name in place.
			if (contr.fighters.enemy != null && contr.fighters.enemy.enemy != null)
			{				
				enemyName = contr.fighters.enemy.enemy.enemyName;
			}
			if (contr.fighters.profile != null && contr.fighters.profile.profile != null)
			{				
				profileName = contr.fighters.profile.profile.playerName;
			}
		}
		isAutorestarting=contr.autoRestart;
		showNotifications = contr.showNotifications;		
		gamePlaySpeed=contr.gameplaySpeed;
		koef_Common=contr.koef_Common;
    }

    /// <summary>
    /// Resets to hard-coded defaults that do not all match the field initializers. koef_Common
    /// becomes 2 instead of 1 and endGestureTouchRadius becomes 100 instead of 0.2, so a cleared
    /// instance differs from a newly constructed one.
    /// </summary>
    public void Clear()
    {
        epsilonBlock = 0.2f;
        timeToDetectBlock = 0.07f;

        easyGesturesEnabled = false;
        easyGesturesStartingTime = 0.5f;
        endGestureTouchRadius = 100;
        endGestureTouchTime = 0.1f;

        blockFollowPercent=0.5f;

        maxSpeed = 1f;
        frequencyBaseTime = 120;
        isRecoverUsing =  true;
        timeToRecover =  10;
        priceToRecover = 100;
        isNeedSilverForRecover= true;
        lifePercentToRecover =  15;
        energyPotionValue = 25;
        healthPotionValue =  25;
		maxDamageIdle = 25;
		maxDamageBlock = 18;
		k_Block = 0.2f;
		k_BlockAttack = 0.5f;
		isGetPrizes = true;
		isAFUsing = true;
		isBFUsing = true;
		isMLNotifications = true;
		isMLChangeCurrentLevelAfterWin = true;
		isStatsModuleEnabled = true;
        isComputeAI = false;
        isAIActive = false;
        isAIPassive = false;
        // Names return to empty strings, not null, matching their initializers.
        profileName =string.Empty;
        enemyName =string.Empty;
		isFightTimed = false;
		fightTime = 60;
		shouldAnalyzeProfile = false;
		isBFCorrectEnemyTweaks=false;
		isAutorestarting=true;	
		showNotifications = true;
		gamePlaySpeed=1f;
		koef_Common = 2f;
    }
}
