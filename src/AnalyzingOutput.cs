using UnityEngine;

/// <summary>
/// Panel of the fight tuning screen that shows the analysis of one fighter's play, the statistic
/// values the enemy AI compares (rule2): FightTestTuning keeps one for the profile fighter
/// (profileAnalyze) and one for the enemy fighter (enemyAnalyze).
/// </summary>
public class AnalyzingOutput : MonoBehaviour
{
    public UILabel output;

    /// <summary>
    /// Shows the current values of the fighter this panel is for. GamePlayFighters calls it when
    /// the fighters are set up and then every analyzeTimestep seconds of the fight.
    /// </summary>
    public void UpdateOutput()
    {
        Fighter fighter = FightTestTuning.runtime.profileAnalyze == this
            ? (Fighter)GameplayController.runtime.fighters.profileFighter
            : (Fighter)GameplayController.runtime.fighters.enemyFighter;
        if (fighter == null)
            return;

        output.text =
            "Attack frequency: " + fighter.statistic.AttackFrequency.ToString("F2") + "\n" +
            "Successfull attacks frequency: " + fighter.statistic.SuccessfullAttacksFrequency.ToString("F2") + "\n" +
            "A1 ratio: " + fighter.statistic.A1Ratio.ToString("F2") + "\n" +
            "Successfull A1 ratio: " + fighter.statistic.SuccessfullA1Ratio.ToString("F2") + "\n" +
            "A2 ratio: " + fighter.statistic.A2Ratio.ToString("F2") + "\n" +
            "Successfull A2 ratio: " + fighter.statistic.SuccessfullA2Ratio.ToString("F2") + "\n" +
            "Block attack frequency: " + fighter.statistic.BlockAttackFrequency.ToString("F2") + "\n" +
            "Successfull block attack frequency: " + fighter.statistic.SuccessfullBlockAttackFrequency.ToString("F2");
    }
}
