/*
 * Serializable array of abilities, filled by copying a list's current items.
 */
using System.Collections.Generic;

[System.Serializable]
public class AbilityData
{
    public Ability[] abilities;

	public AbilityData()
	{
	}
		
	public AbilityData (List<Ability> newAbilities)
	{
		abilities = newAbilities.ToArray();	
	}
}
