/// <summary>
/// The player's goods and armour multipliers as the fight screens show and the tuning panel edits
/// them: coins (real, silver, gold), medals, life and energy bottles, and the worn cloth and helmet
/// multipliers.
/// </summary>
[System.Serializable]
public class ProfileStats
{
    public int real;
    public int silver;
    public int gold;
    public int medals;
    public int life;
    public int energy;
    public int cloth;
    public int helmet;
}
