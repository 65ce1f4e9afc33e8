/*
 * Holds one fight's counters for the player profile and the enemy, and can turn an instance into a
 * running mean over many fights. The copy constructor duplicates every field. CheckAverage first
 * picks the most frequent outcome from a ProgressItemStats, then folds lastStatistic into each
 * average using stats.runs. For the results to be true means, the instance must already hold the
 * mean of the previous runs - 1 fights, and runs must already count lastStatistic.
 */
using System.Xml.Serialization;
using System.Xml.XPath;

public class FightStatistic {
	/// <summary>
	/// All counters are float because CheckAverage replaces them with means; for example 3 attacks
	/// in one fight and 4 in the next average to 3.5.
	/// </summary>
	public float fightLength = 0;
	public float usedRecovers = 0;
	public float profileBlockTime = 0;
	public float profileBlocks = 0;
	public float profileAttacks = 0;
	public float profileSuccessfulAttacks = 0;
	public float profileSuccessfulAttacksToBlock = 0;
	public float profileSuperAttacks = 0;
	public float profileSuccessfulSuperAttacks = 0;
	public float profileSuccessfulSuperAttacksToBlock = 0;
	public float profileBlockAttacks = 0;
	public float profileSuccessfulBlockAttacks = 0;
	public float profileSuccessfulBlockAttacksToBlock = 0;
	public float profileBlockSuperAttacks = 0;
	public float profileSuccessfulBlockSuperAttacks = 0;
	public float profileSuccessfulBlockSuperAttacksToBlock = 0;
	public float usedLifeBottles = 0;
	public float usedEnergyBottles = 0;
	public float enemyBlockTime = 0;
	public float enemyBlocks = 0;
	public float enemyAttacks = 0;
	public float enemySuccessfulAttacks = 0;
	public float enemySuccessfulAttacksToBlock = 0;
	public float enemySuperAttacks = 0;
	public float enemySuccessfulSuperAttacks = 0;
	public float enemySuccessfulSuperAttacksToBlock = 0;
	public float enemyBlockAttacks = 0;
	public float enemySuccessfulBlockAttacks = 0;
	public float enemySuccessfulBlockAttacksToBlock = 0;
	public float enemyBlockSuperAttacks = 0;
	public float enemySuccessfulBlockSuperAttacks = 0;
	public float enemySuccessfulBlockSuperAttacksToBlock = 0;
	
	/// <summary>
	/// After CheckAverage this is one of WIN, WIN_N, LOOSE or EXIT; otherwise it stays empty or
	/// holds whatever was copied in.
	/// </summary>
	public string fightStatus = string.Empty;
	
	public FightStatistic () {}
	
	/// <summary>
	/// Every field is a float or a string, so the copy is independent of stat afterwards; a null
	/// stat throws NullReferenceException.
	/// </summary>
	public FightStatistic (FightStatistic stat) {
		fightStatus = stat.fightStatus;
		fightLength = stat.fightLength;
		usedRecovers = stat.usedRecovers;
		
		profileBlockTime = stat.profileBlockTime;
		profileBlocks = stat.profileBlocks;
		profileAttacks = stat.profileAttacks;
		profileSuccessfulAttacks = stat.profileSuccessfulAttacks;
		profileSuccessfulAttacksToBlock = stat.profileSuccessfulAttacksToBlock;
		profileSuperAttacks = stat.profileSuperAttacks;
		profileSuccessfulSuperAttacks = stat.profileSuccessfulSuperAttacks;
		profileSuccessfulSuperAttacksToBlock = stat.profileSuccessfulSuperAttacksToBlock;
		profileBlockAttacks = stat.profileBlockAttacks;
		profileSuccessfulBlockAttacks = stat.profileSuccessfulBlockAttacks;
		profileSuccessfulBlockAttacksToBlock = stat.profileSuccessfulBlockAttacksToBlock;
		profileBlockSuperAttacks = stat.profileBlockSuperAttacks;
		profileSuccessfulBlockSuperAttacks = stat.profileSuccessfulBlockSuperAttacks;
		profileSuccessfulBlockSuperAttacksToBlock = stat.profileSuccessfulBlockSuperAttacksToBlock;
		
		usedLifeBottles = stat.usedLifeBottles;
		usedEnergyBottles = stat.usedEnergyBottles;
		
		enemyBlockTime = stat.enemyBlockTime;
		enemyBlocks = stat.enemyBlocks;
		enemyAttacks = stat.enemyAttacks;
		enemySuccessfulAttacks = stat.enemySuccessfulAttacks;
		enemySuccessfulAttacksToBlock = stat.enemySuccessfulAttacksToBlock;
		enemySuperAttacks = stat.enemySuperAttacks;
		enemySuccessfulSuperAttacks = stat.enemySuccessfulSuperAttacks;
		enemySuccessfulSuperAttacksToBlock = stat.enemySuccessfulSuperAttacksToBlock;
		enemyBlockAttacks = stat.enemyBlockAttacks;
		enemySuccessfulBlockAttacks = stat.enemySuccessfulBlockAttacks;
		enemySuccessfulBlockAttacksToBlock = stat.enemySuccessfulBlockAttacksToBlock;
		enemyBlockSuperAttacks = stat.enemyBlockSuperAttacks;
		enemySuccessfulBlockSuperAttacks = stat.enemySuccessfulBlockSuperAttacks;
		enemySuccessfulBlockSuperAttacksToBlock = stat.enemySuccessfulBlockSuperAttacksToBlock;
	}
	
	/// <summary>
	/// fightStatus is chosen from stats alone, while the averages also need lastStatistic, which is
	/// read but never changed.
	/// </summary>
	public void CheckAverage (	ProgressItemStats stats,
								FightStatistic lastStatistic) {
		
		// The first slot is wins minus secWins, so a win already counted in secWins is not counted
		// twice. The slot order sets tie-breaking, because the checks below stop at the first slot
		// equal to the maximum.
		int[] maxValue = {
			(stats.wins - stats.secWins),
			stats.secWins,
			stats.looses,
			stats.exits
		} ;
		
		var max = UnityEngine.Mathf.Max( maxValue );
		// With four elements the maximum always equals one slot, so a status is always set.
		// Example: {2, 2, 1, 0} gives max 2 and stops at slot 0, WIN, even though WIN_N ties.
		if( maxValue[0] == max ) {
			fightStatus = "WIN";
		} else if ( maxValue[1] == max ) {
			fightStatus = "WIN_N";
		} else if ( maxValue[2] == max ) {
			fightStatus = "LOOSE";
		} else if ( maxValue[3] == max ) {
			fightStatus = "EXIT";
		}
		
		// temp is the number of fights already in the average, so each line computes (old * (runs
		// - 1) + last) / runs. Example: old fightLength 30 over 2 fights, last 60 and runs 3 give
		// (30 * 2 + 60) / 3 = 40.
		var temp = stats.runs - 1;
		// When runs is 1, temp is 0 and each field becomes the last fight's value, whatever it
		// held before. When runs is 0 the division is floating point, so fields become infinity or
		// NaN instead of throwing.
		fightLength = (fightLength * temp + lastStatistic.fightLength) / stats.runs;
		usedRecovers = (usedRecovers * temp + lastStatistic.usedRecovers) / stats.runs;
		
		profileBlockTime = (profileBlockTime * temp + lastStatistic.profileBlockTime) / stats.runs;
		profileBlocks = (profileBlocks * temp + lastStatistic.profileBlocks) / stats.runs;
		profileAttacks = (profileAttacks * temp + lastStatistic.profileAttacks) / stats.runs;
		profileSuccessfulAttacks = (profileSuccessfulAttacks * temp + lastStatistic.profileSuccessfulAttacks) / stats.runs;
		profileSuccessfulAttacksToBlock = (profileSuccessfulAttacksToBlock * temp + lastStatistic.profileSuccessfulAttacksToBlock) / stats.runs;
		profileSuperAttacks = (profileSuperAttacks * temp + lastStatistic.profileSuperAttacks) / stats.runs;
		profileSuccessfulSuperAttacks = (profileSuccessfulSuperAttacks * temp + lastStatistic.profileSuccessfulSuperAttacks) / stats.runs;
		profileSuccessfulSuperAttacksToBlock = (profileSuccessfulSuperAttacksToBlock * temp + lastStatistic.profileSuccessfulSuperAttacksToBlock) / stats.runs;
		profileBlockAttacks = (profileBlockAttacks * temp + lastStatistic.profileBlockAttacks) / stats.runs;
		profileSuccessfulBlockAttacks = (profileSuccessfulBlockAttacks * temp + lastStatistic.profileSuccessfulBlockAttacks) / stats.runs;
		profileSuccessfulBlockAttacksToBlock = (profileSuccessfulBlockAttacksToBlock * temp + lastStatistic.profileSuccessfulBlockAttacksToBlock) / stats.runs;
		profileBlockSuperAttacks = (profileBlockSuperAttacks * temp + lastStatistic.profileBlockSuperAttacks) / stats.runs;
		profileSuccessfulBlockSuperAttacks = (profileSuccessfulBlockSuperAttacks * temp + lastStatistic.profileSuccessfulBlockSuperAttacks) / stats.runs;
		profileSuccessfulBlockSuperAttacksToBlock = (profileSuccessfulBlockSuperAttacksToBlock * temp + lastStatistic.profileSuccessfulBlockSuperAttacksToBlock) / stats.runs;
		
		usedLifeBottles = (usedLifeBottles * temp + lastStatistic.usedLifeBottles) / stats.runs;
		usedEnergyBottles = (usedEnergyBottles * temp + lastStatistic.usedEnergyBottles) / stats.runs;
		
		// Enemy counters use the same formula with the same temp and runs, so player and enemy
		// means always cover the same number of fights.
		enemyBlockTime = (enemyBlockTime * temp + lastStatistic.enemyBlockTime) / stats.runs;
		enemyBlocks = (enemyBlocks * temp + lastStatistic.enemyBlocks) / stats.runs;
		enemyAttacks = (enemyAttacks * temp + lastStatistic.enemyAttacks) / stats.runs;
		enemySuccessfulAttacks = (enemySuccessfulAttacks * temp + lastStatistic.enemySuccessfulAttacks) / stats.runs;
		enemySuccessfulAttacksToBlock = (enemySuccessfulAttacksToBlock * temp + lastStatistic.enemySuccessfulAttacksToBlock) / stats.runs;
		enemySuperAttacks = (enemySuperAttacks * temp + lastStatistic.enemySuperAttacks) / stats.runs;
		enemySuccessfulSuperAttacks = (enemySuccessfulSuperAttacks * temp + lastStatistic.enemySuccessfulSuperAttacks) / stats.runs;
		enemySuccessfulSuperAttacksToBlock = (enemySuccessfulSuperAttacksToBlock * temp + lastStatistic.enemySuccessfulSuperAttacksToBlock) / stats.runs;
		enemyBlockAttacks = (enemyBlockAttacks * temp + lastStatistic.enemyBlockAttacks) / stats.runs;
		enemySuccessfulBlockAttacks = (enemySuccessfulBlockAttacks * temp + lastStatistic.enemySuccessfulBlockAttacks) / stats.runs;
		enemySuccessfulBlockAttacksToBlock = (enemySuccessfulBlockAttacksToBlock * temp + lastStatistic.enemySuccessfulBlockAttacksToBlock) / stats.runs;
		enemyBlockSuperAttacks = (enemyBlockSuperAttacks * temp + lastStatistic.enemyBlockSuperAttacks) / stats.runs;
		enemySuccessfulBlockSuperAttacks = (enemySuccessfulBlockSuperAttacks * temp + lastStatistic.enemySuccessfulBlockSuperAttacks) / stats.runs;
		// Each field has its own line, so a field added to the class keeps its old value through
		// CheckAverage unless a matching line is added here and in the copy constructor.
		enemySuccessfulBlockSuperAttacksToBlock = (enemySuccessfulBlockSuperAttacksToBlock * temp + lastStatistic.enemySuccessfulBlockSuperAttacksToBlock) / stats.runs;
	}
}
