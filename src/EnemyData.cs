/*
 * Serializable pair of arrays, animation sets and enemies, each copied from its own list. Nothing
 * ties their lengths together.
 */
using System.Collections.Generic;

[System.Serializable]
public class EnemyData
{
	public AnimationSet[] animSet;
	public BaseEnemy[] enemies;
	
	public EnemyData()
	{
	}
	
	public EnemyData (List<AnimationSet> anim, List<BaseEnemy> baseEnemies)
	{
		animSet = anim.ToArray();
		enemies = baseEnemies.ToArray();	
	}
}
