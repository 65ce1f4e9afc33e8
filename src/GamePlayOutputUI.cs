/*
 * Copies the fighters' health and energy into the screen sliders and labels, the fight canvas bars
 * and, when present, the test-tuning sliders. Outside PvP fighter1 is shown on the enemy side and
 * fighter2 on the player side; PvP swaps them. Init only calls SetHealth. SetHealth does nothing
 * without a fight canvas, and SetEnergy skips any slider or label that is not assigned.
 */
using UnityEngine;

public class GamePlayOutputUI : MonoBehaviour
{
    //links
    public UISlider enemyHealth;
    public UILabel enemyHealth_lbl;
    public UISlider enemyEnergy;
    public UILabel enemyEnergy_lbl;
    public UISlider profileHealth;
    public UILabel profileHealth_lbl;
    public UISlider profileEnergy;
    public UILabel profileEnergy_lbl;
    public LifeBarHelper profileHealthHelper;
    public LifeBarHelper enemyHealthHelper;
    public LifeBarHelper profileEnergyHelper;
    public LifeBarHelper enemyEnergyHelper;
    public UILabel timeLabel;

    /// <summary>
    /// Checks only the two health sliders, because SetHealth writes to them without null checks.
    /// </summary>
    public bool isModuleOK
    {
        get
        {
            return
                enemyHealth != null
                && profileHealth != null;
        }
    }

    public void Init()
    {
        SetHealth();
    }

    //-----------------------------------------------------------------------------------------------------------------
    //Устанавливает позиции шкалы хелсов
    //-----------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// Устанавливает позиции шкалы хелсов
    /// </summary>
    public void SetHealth()
    {
        // Without a fight canvas the screen sliders are not updated either, because this return
        // comes first.
        if (UIFightCanvasController.instance == null)
        {
            return;
        }

        // The screen's own health sliders show the same sides as the canvas bars.
        bool isPvP = GameplayController.runtime.IsPvPAndNotBotSession;
        enemyHealth.value = (isPvP ? GameplayController.runtime.fighters.fighter2 : GameplayController.runtime.fighters.fighter1).curHealth_perc;
        profileHealth.value = (isPvP ? GameplayController.runtime.fighters.fighter1 : GameplayController.runtime.fighters.fighter2).curHealth_perc;

        if (!GameplayController.runtime.IsPvPAndNotBotSession)
        {
            // The canvas bars take absolute health, while the sliders above take the percentage
            // values.
            UIFightCanvasController.instance.HealthBars.Enemy.SetHealth(GameplayController.runtime.fighters.fighter1.curHealth);
            UIFightCanvasController.instance.HealthBars.Player.SetHealth(GameplayController.runtime.fighters.fighter2.curHealth);
        }
        else
        {
            UIFightCanvasController.instance.HealthBars.Enemy.SetHealth(GameplayController.runtime.fighters.fighter2.curHealth);
            UIFightCanvasController.instance.HealthBars.Player.SetHealth(GameplayController.runtime.fighters.fighter1.curHealth);
        }

        if (!GameplayController.runtime.IsPvPAndNotBotSession && FightTestTuning.runtime != null)
        {
            // Resets the shared current progress bar before the test-tuning sliders are written.
            // The canvas bars are then set again with the same values as above.
            UIProgressBar.current = null;
            FightTestTuning.runtime.enemyHealth.value = GameplayController.runtime.fighters.fighter1.curHealth_perc;
            UIFightCanvasController.instance.HealthBars.Player.SetHealth(GameplayController.runtime.fighters.fighter2.curHealth);
            FightTestTuning.runtime.profileHealth.value = GameplayController.runtime.fighters.fighter2.curHealth_perc;
            UIFightCanvasController.instance.HealthBars.Enemy.SetHealth(GameplayController.runtime.fighters.fighter1.curHealth);
        }
    }

    /// <summary>
    /// Устанавливает позиции шкалы энергии
    /// </summary>
    public void SetEnergy()
    {
        // Each slider is first offered to a lifebar effect and is set directly only when
        // StartLifebarEffect returns false. In both branches the second argument is false for the
        // enemy-side bar and true for the profile-side bar.
        if (!GameplayController.runtime.IsPvPAndNotBotSession)
        {
            if (enemyEnergy != null)
            {
                if (!EffectsController.runtime.StartLifebarEffect(GameplayController.runtime.fighters.fighter1.curEnergy_perc, false, false))
                {
                    enemyEnergy.value = GameplayController.runtime.fighters.fighter1.curEnergy_perc;
                }
                if (enemyEnergy_lbl != null)
                {
                    // F0 rounds to a whole number, so an energy of 42.6 is shown as 43.
                    enemyEnergy_lbl.text = GameplayController.runtime.fighters.fighter1.curEnergy.ToString("F0");
                }
            }
            if (profileEnergy != null)
            {
                if (!EffectsController.runtime.StartLifebarEffect(GameplayController.runtime.fighters.fighter2.curEnergy_perc, true, false))
                {
                    profileEnergy.value = GameplayController.runtime.fighters.fighter2.curEnergy_perc;
                }
                if (profileEnergy_lbl != null)
                {
                    profileEnergy_lbl.text = GameplayController.runtime.fighters.fighter2.curEnergy.ToString("F0");
                }
            }
        }
        else
        {
            // PvP reverses the sides: fighter2 feeds the enemy bar and fighter1 the profile bar.
            if (enemyEnergy != null)
            {
                if (!EffectsController.runtime.StartLifebarEffect(GameplayController.runtime.fighters.fighter2.curEnergy_perc, false, false))
                {
                    enemyEnergy.value = GameplayController.runtime.fighters.fighter2.curEnergy_perc;
                }
                if (enemyEnergy_lbl != null)
                {
                    enemyEnergy_lbl.text = GameplayController.runtime.fighters.fighter2.curEnergy.ToString("F0");
                }
            }
            if (profileEnergy != null)
            {
                if (!EffectsController.runtime.StartLifebarEffect(GameplayController.runtime.fighters.fighter1.curEnergy_perc, true, false))
                {
                    profileEnergy.value = GameplayController.runtime.fighters.fighter1.curEnergy_perc;
                }
                if (profileEnergy_lbl != null)
                {
                    profileEnergy_lbl.text = GameplayController.runtime.fighters.fighter1.curEnergy.ToString("F0");
                }
            }
        }
    }
}
