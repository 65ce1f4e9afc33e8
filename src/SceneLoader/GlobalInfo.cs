/*
 * Serializable progress data: levels with unlock requirements, rewards and enemies, plus a global
 * container for levels, defeat count, abilities and the current selection.
 */
using System.Collections.Generic;

namespace SceneLoader
{

[System.Serializable]
public class LevelInfo
{
	public string Name;
	public bool Locked;
	public bool Boss;
	public int NeedMedals;
	public string NeedBossDefeated;
	public string Scene;
	public string LightGroup;
	
	public string CommonDescriptionText;
	public string CommonPicture;
	
	public int GiveMedals;
	public int GiveMoneySilver;
	public int GiveMoneyGold;
	public int GiveAbility;
	
	public List<EnemyInfo> enemies;
	
	public bool Clear
	{
		get
		{
			// True when every enemy is defeated; an empty list counts as clear.
			return enemies.TrueForAll(delegate(EnemyInfo a) { return a.Defeated; });
		}
	}
}
	
[System.Serializable]
public class EnemyInfo
{
	public string EnemyName;
	public string EnemyDescription;
	public string EnemyPicture;
	public string CreationPoint;
	
	public bool Defeated;
	public int GiveMedals;
	public int GiveMoneySilver;
	public int GiveMoneyGold;
	public int GiveAbility;
}

[System.Serializable]
public class GlobalInfo
{
	public List<LevelInfo> levels;
	
	public int enemiesDefeated;
	
	public List<int> abilities;

	[UnityEngine.HideInInspector]
	public int playerID = 1;
	
	/// <summary>
	/// The current selection is kept at runtime only and is not saved.
	/// </summary>
	[System.NonSerialized]
	public LevelInfo selectedLevel;
}

}
