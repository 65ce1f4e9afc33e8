/*
 * Serializable survival setup holding name lists for starting enemies, looping enemies and
 * locations; the lists stay null until Init creates empty ones.
 */
using System.Collections.Generic;

[System.Serializable]
public class SurvivalModeSettings
{
    public List<string> StartingEnemies { get; set; }
    public List<string> LoopingEnemies { get; set; }
    public List<string> Locations { get; set; }

    public void Init()
    {
        StartingEnemies = new List<string>();
        LoopingEnemies = new List<string>();
        Locations = new List<string>();
    }
}
