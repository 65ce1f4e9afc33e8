/*
 * Serializable description of what unlocks a level: a RuleCondition for each requirement group,
 * medal, silver and gold amounts, ID lists beside bool lists, and hidden and unlocked flags. The
 * copy constructor clones a rule, or leaves every default in place when given null.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LevelUnlockRule {
	
	public RuleCondition medalsCurrencyCondition = RuleCondition.NONE;
	public int medalsNeed = 0;
	
	public int silverNeed = 0;
	
	public int goldNeed = 0;
	
	public RuleCondition levelsCondition = RuleCondition.NONE;
	public List<string> levelsIDs = new List<string>();
    public List<bool> levelPassed = new List<bool>();
	
	
	public RuleCondition tournamentsCondition = RuleCondition.NONE;
	public List<string> tournamentsIDs = new List<string>();
	public List<bool> tournamentPassed = new List<bool>();
	
	public RuleCondition itemsCondition = RuleCondition.NONE;
	
	public RuleCondition fullVersionCondition = RuleCondition.NONE;
	
	public List<string> itemsIDs = new List<string>();
	public List<bool> itemWeared = new List<bool>();
	
	/// <summary>
	/// Defaults to a single space, not an empty string, and the copy constructor copies neither
	/// this nor tournamentID.
	/// </summary>
	public string levelID = " ";
	
	public bool isHidden = false;
	public bool isUnlocked = false;
	
	public string tournamentID = " ";
	
	
	public LevelUnlockRule () {
	
	}
	
	public LevelUnlockRule ( LevelUnlockRule rule ) {
		if( rule == null )
			return;
		
		medalsCurrencyCondition = rule.medalsCurrencyCondition;
		medalsNeed = rule.medalsNeed;
		
		silverNeed = rule.silverNeed;

		goldNeed = rule.goldNeed;			
			
    	levelsCondition = rule.levelsCondition;
		// Lists are assigned, not copied, so both rules share them and changing one changes the
		// other.
		levelsIDs = rule.levelsIDs;
		levelPassed = rule.levelPassed;
		
		tournamentsCondition = rule.tournamentsCondition;
		tournamentsIDs = rule.tournamentsIDs;
		tournamentPassed = rule.tournamentPassed;
		
		itemsCondition = rule.itemsCondition;
		
		fullVersionCondition = rule.fullVersionCondition;
		
		itemsIDs = rule.itemsIDs;
		itemWeared = rule.itemWeared;
		
		isHidden = rule.isHidden;
		isUnlocked = rule.isUnlocked;
	}
}
