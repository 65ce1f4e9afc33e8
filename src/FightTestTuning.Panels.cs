using UnityEngine;
using System.Linq;

public partial class FightTestTuning : MonoBehaviour
{
    /// <summary>
    /// The enemy's base, actual and limit sliders, indexed by Tweaks like the arrays of GamePlayAI.
    /// AttacksReservedRatio has no slider on this panel, so its entry is null. Built on first use.
    /// </summary>
    UISlider[] baseTweakSliders;
    UISlider[] actualTweakSliders;
    UISlider[] limitTweakSliders;

    /// <summary>
    /// Loads the panel's own controls from the running GameplayController and the enemy AI, then
    /// shows the profile and enemy being tuned. The first call also marks the developer panels as
    /// initialised (GlobalDataKeeper.panelsInited, which InventoryShowHidden waits for).
    /// </summary>
    public void InitPanels()
    {
        GameplayController gc = GameplayController.runtime;
        GamePlayAI ai = gc.fighters.enemyFighter.ai;

        // The toggles mirror the same flags GameplayInfo keeps for the fight settings.
        isAutorestart.value = gc.autoRestart;
        givePrizeToProfile.value = gc.isGetPrizes;
        doBFActions.value = gc.isBFUsing;
        doAFActions.value = gc.isAFUsing;
        aiCompute.value = gc.isComputeAI;
        aiActiveGP.value = ai.isRTAI_active;
        aiPassiveGP.value = ai.isRTAI_passive;
        aiBFAnalyzeGP.value = ai.isBFCorrectEnemyTweaks;
        isAnalyzingProfileGP.value = gc.shouldAnalyzeProfile;
        showNotifications.value = gc.showNotifications;
        logWorksToggle.value = isLogWorks;

        useRecover.value = gc.isRecoverUsing;
        recoverForSilver.value = gc.isNeedSilverForRecover;
        recoverForGold.value = !gc.isNeedSilverForRecover;
        recoverPrice.value = gc.priceToRecover.ToString();

        // Health, potions and damage are counted out of a fighter's 100 health points, so these
        // sliders show value / 100; the block coefficients are fractions and are shown as they are.
        ShowSlider(recoverLife, gc.lifePercentToRecover / 100f, gc.lifePercentToRecover.ToString());
        ShowSlider(bottleHealthValue, gc.healthPotionValue / 100f, gc.healthPotionValue.ToString("F2"));
        ShowSlider(bottleEnergyValue, gc.energyPotionValue / 100f, gc.energyPotionValue.ToString("F2"));
        ShowSlider(maxDamageIdle, gc.maxDamageIdle / 100f, gc.maxDamageIdle.ToString("F2"));
        ShowSlider(maxDamageBlock, gc.maxDamageBlock / 100f, gc.maxDamageBlock.ToString("F2"));
        ShowSlider(koeffBlock, gc.k_Block, gc.k_Block.ToString("F2"));
        ShowSlider(koeffBlockAttack, gc.k_BlockAttack, gc.k_BlockAttack.ToString("F2"));
        // The recovery time runs to a minute and the frequencies' base time to 240 seconds; the
        // speed limit and the damage factors to twice the normal. The health sliders are the ones
        // OnChangeEnemyHealthEnded / OnChangeProfileHealthEnded read back.
        ShowSlider(recoverTime, gc.timeToRecover / 60f, gc.timeToRecover.ToString());
        ShowSlider(maxSpeed, gc.maxSpeed / 2f, gc.maxSpeed.ToString("F2"));
        ShowSlider(frequencyBaseTime, gc.frequencyBaseTime / 240f, gc.frequencyBaseTime.ToString());
        ShowSlider(koef_Common, gc.koef_Common / 2f, gc.koef_Common.ToString("F2"));
        ShowSlider(koef_Level, gc.koef_curLevel / 2f, gc.koef_curLevel.ToString("F2"));
        ShowSlider(enemyHealth, gc.fighters.fighter1.curHealth / 100f, gc.fighters.fighter1.curHealth.ToString("F0"));
        ShowSlider(profileHealth, gc.fighters.fighter2.curHealth / 100f, gc.fighters.fighter2.curHealth.ToString("F0"));

        UpdateProfileInfo();
        UpdateEnemyInfo();

        if (!wasPanelsInit)
        {
            wasPanelsInit = true;
            GlobalDataKeeper.runtime.panelsInited = true;
        }
    }

    /// <summary>
    /// Points the tuning at the pair the selection screen has loaded (after the databases were
    /// downloaded again), as working copies like ChooseEnemy and ChooseProfile make, and reads the
    /// fighters' stats from them.
    /// </summary>
    public void SetOpponents()
    {
        select = SelectCharacters.runtime;

        enemy = new BaseEnemy(select.enemy.enemy);
        profile = new BaseProfile(select.profile.profile);

        curEnemyNum = GlobalDataKeeper.runtime.enemies.FindIndex(a => a.enemyName == enemy.enemyName);
        curProfileNum = GlobalDataKeeper.runtime.players.FindIndex(a => a.playerName == profile.playerName);

        GameplayController.runtime.fighters.enemyFighter.InitStats();
        GameplayController.runtime.fighters.profileFighter.InitStats();

        SetAverageDamages();

        UpdateEnemyInfo();
        UpdateProfileInfo();
    }

    /// <summary>
    /// Copies the profile fighter's goods (coins, medals, bottles) into the profile being tuned and
    /// into its entry in the profile list, and the worn and bought items' multipliers (which the
    /// cloth and helmet sliders change on the items themselves) into their mults arrays. With
    /// saveToDB the whole profile list is also written to the profile base.
    /// </summary>
    public void SaveCurrentProfile(bool saveToDB)
    {
        if (profile == null)
            return;

        ProfileStats stats = GameplayController.runtime.fighters.profileFighter.profileStats;

        // The tuning works on a copy, and the selection screen's loader may hold another one, so
        // each distinct object gets the values.
        BaseProfile stored = GlobalDataKeeper.runtime.players.FirstOrDefault(a => a.playerName == profile.playerName);

        WriteProfileStats(profile, stats);
        if (select.profile.profile != null && select.profile.profile != profile)
            WriteProfileStats(select.profile.profile, stats);
        if (stored != null && stored != profile && stored != select.profile.profile)
            WriteProfileStats(stored, stats);

        if (saveToDB)
        {
            SQLSaver.OpenDB(SQLSaver.DBPath_player);
            GlobalDataKeeper.runtime.SavePlayers();
            SQLSaver.CloseDB();
        }
    }

    void WriteProfileStats(BaseProfile target, ProfileStats stats)
    {
        target.realCount = stats.real;
        target.silverCount = stats.silver;
        target.goldCount = stats.gold;
        target.medalsCount = stats.medals;
        target.healthPotions = stats.life;
        target.energyPotions = stats.energy;

        target.itemsWearedMults = target.itemsWeared.Select(a => a != null ? a.itemMultiplyer : 0).ToArray();
        target.itemsBoughtMults = target.itemsBought.Select(a => a != null ? a.itemMultiplyer : 0).ToArray();
    }

    /// <summary>
    /// Reads the cloth and helmet multipliers of the profile's worn items into the profile fighter
    /// (after its items were reset or restored from the base), recounts its fighting values and
    /// shows the profile.
    /// </summary>
    public void SetProfileInfo()
    {
        if (profile == null)
            return;

        ProfileFighter profileFighter = GameplayController.runtime.fighters.profileFighter;
        profileFighter.profileStats.cloth = ItemMultiplyer(profile.getItemCloth());
        profileFighter.profileStats.helmet = ItemMultiplyer(profile.getItemHelmet());
        profileFighter.Reinit(false);

        SetAverageDamages();

        UpdateProfileInfo();
    }

    /// <summary>
    /// Shows the profile being tuned: its name, the profile fighter's goods, the worn items'
    /// multipliers and speeds, and the ratings.
    /// </summary>
    public void UpdateProfileInfo()
    {
        if (profile == null)
            return;

        ProfileStats stats = GameplayController.runtime.fighters.profileFighter.profileStats;

        profileName.text = profile.playerName;

        realCount.text = stats.real.ToString();
        silverCount.text = stats.silver.ToString();
        goldCount.text = stats.gold.ToString();
        medalCount.text = stats.medals.ToString();
        lifeCount.text = stats.life.ToString();
        energyCount.text = stats.energy.ToString();

        profileCloth = profile.getItemCloth();
        profileHelmet = profile.getItemHelmet();
        profileShield = profile.getItemShield();
        profileSword = profile.getItemSword();

        // Multipliers run 0 to 100 on a 0 to 1 slider, the inverse of SetClothMult. Cloth and
        // helmet come from the fighter's stats, which those sliders edit.
        int shieldMult = ItemMultiplyer(profileShield);
        int swordMult = ItemMultiplyer(profileSword);
        ShowSlider(profileClothMultiplyer, stats.cloth / 100f, stats.cloth.ToString());
        ShowSlider(profileHelmetMultiplyer, stats.helmet / 100f, stats.helmet.ToString());
        ShowSlider(profileShieldMultiplyer, shieldMult / 100f, shieldMult.ToString());
        ShowSlider(profileSwordMultiplyer, swordMult / 100f, swordMult.ToString());

        // Speeds are shown relative to the game's maximum speed, as the ratings scale them. The
        // profile's own speed is the one its character plays at (aSpeed).
        ShowSpeed(profileClothSpeed, ItemSpeed(profileCloth));
        ShowSpeed(profileHelmetSpeed, ItemSpeed(profileHelmet));
        ShowSpeed(profileShieldSpeed, ItemSpeed(profileShield));
        ShowSpeed(profileSwordSpeed, ItemSpeed(profileSword));
        ShowSpeed(profileSpeed, profile.aSpeed);

        UpdateRatings();
    }

    /// <summary>
    /// Shows the enemy being tuned from the enemy fighter's working stats (which the tuning edits
    /// and SaveCurrentEnemy stores): its name, weapon mode, base tweaks, correction and rule
    /// settings, the ratings, and the AI's current actual and limit tweaks.
    /// </summary>
    public void UpdateEnemyInfo()
    {
        if (enemy == null)
            return;

        EnemyFighter enemyFighter = GameplayController.runtime.fighters.enemyFighter;
        EnemyStats stats = enemyFighter.enemyStats;

        enemyName.text = enemy.enemyName;
        isTwoHanded.value = stats.isTwoHand;

        BuildTweakSliders();
        ShowTweaks(baseTweakSliders, StatsTweaks(stats), enemyFighter.ai);

        // Percentages run 0 to 100 and the health limit is out of the fighter's 100 health points.
        // The source offset is -100 to 100 like the local offsets TuningCorrection shows, and the
        // rule factors are kept as raw slider values like its rules_k.
        ShowSlider(maxPercentToCorrect, stats.maxPercentForCorrection / 100f, stats.maxPercentForCorrection.ToString("F2"));
        ShowSlider(offsetSlider, (stats.sourceOffset + 100f) / 200f, stats.sourceOffset.ToString("F2"));
        // Health runs to 200 points and the scale to twice the normal size; the AI's timings (in
        // seconds) run to 10 s.
        ShowSlider(initHealth, stats.initHealth / 200f, stats.initHealth.ToString());
        ShowSlider(scale, stats.scale / 2f, stats.scale.ToString("F2"));
        ShowSlider(corrTimestep, stats.correctTimestep / 10f, stats.correctTimestep.ToString("F2"));
        ShowSlider(corrStartDelay, stats.correctStartDelay / 10f, stats.correctStartDelay.ToString("F2"));
        ShowSlider(analyzeStartDelay, stats.analyzeStartDelay / 10f, stats.analyzeStartDelay.ToString("F2"));
        ShowSlider(timeForMoveActualToLimit, stats.timeForMoveActualToLimit / 10f, stats.timeForMoveActualToLimit.ToString("F2"));
        ShowSlider(timeStepForMovingActual, stats.timeStepForMovingActual / 10f, stats.timeStepForMovingActual.ToString("F2"));

        ShowSlider(ruleBF1_k, stats.ruleBF1_k, stats.ruleBF1_k.ToString("F2"));
        // The BF2 rule's time runs to 1000 seconds and its losses to 10.
        ShowSlider(ruleBF2_overallTime, stats.ruleBF2_overallTime / 1000f, stats.ruleBF2_overallTime.ToString("F0"));
        ShowSlider(ruleBF2_looses, stats.ruleBF2_looses / 10f, stats.ruleBF2_looses.ToString());
        ruleBF2_useCorrectSource.value = stats.ruleBF2_useCorrectSource;
        ShowSlider(ruleBF2_correctSourcePercent, stats.ruleBF2_correctSourcePercent / 100f, stats.ruleBF2_correctSourcePercent.ToString("F2"));
        ruleBF2_abs.value = stats.ruleBF2_abs;
        ruleBF2_useRule7.value = stats.ruleBF2_useRule7;

        ShowSlider(rule1_k, stats.rule1_k, stats.rule1_k.ToString("F2"));
        ShowSlider(rule2_k, stats.rule2_k, stats.rule2_k.ToString("F2"));
        rule2_compAFreq.value = stats.rule2_compAFreq;
        rule2_compAFreqS.value = stats.rule2_compAFreqS;
        rule2_compA1R.value = stats.rule2_compA1R;
        rule2_compA1RS.value = stats.rule2_compA1RS;
        rule2_compA2R.value = stats.rule2_compA2R;
        rule2_compA2RS.value = stats.rule2_compA2RS;
        rule2_compBAFreq.value = stats.rule2_compBAFreq;
        rule2_compBAFreqS.value = stats.rule2_compBAFreqS;

        ShowSlider(rule7_healthLimit, stats.rule7_healthLimit / 100f, stats.rule7_healthLimit.ToString("F2"));
        ShowSlider(rule7_maxPercentCorrectForSource, stats.rule7_maxPercentCorrectForSource / 100f, stats.rule7_maxPercentCorrectForSource.ToString("F2"));
        ShowSlider(rule7_k, stats.rule7_k, stats.rule7_k.ToString("F2"));
        ShowSlider(rule7_timeForMoveCurrentToLimit, stats.rule7_timeForMoveActualToLimit / 10f, stats.rule7_timeForMoveActualToLimit.ToString("F2"));

        UpdateRatings();
        UpdateActual();
    }

    /// <summary>
    /// Shows the enemy AI's actual and limit tweaks. GamePlayAI calls it whenever they change,
    /// which during a fight is every frame.
    /// </summary>
    public void UpdateActual()
    {
        GamePlayAI ai = GameplayController.runtime.fighters.enemyFighter.ai;

        BuildTweakSliders();
        ShowTweaks(actualTweakSliders, ai.actualTweaks, ai);
        ShowTweaks(limitTweakSliders, ai.limitTweaks, ai);
    }

    /// <summary>
    /// The end of a drag on the enemy health slider sets that fighter's health (the slider shows
    /// fighter1, see GamePlayOutputUI.SetHealth) and redraws the health bars.
    /// </summary>
    public void OnChangeEnemyHealthEnded()
    {
        GameplayController.runtime.fighters.fighter1.curHealth = enemyHealth.value * 100f;
        GameplayController.runtime.gpInterface.gpoi.SetHealth();
    }

    /// <summary>
    /// The same for the profile health slider, which shows fighter2.
    /// </summary>
    public void OnChangeProfileHealthEnded()
    {
        GameplayController.runtime.fighters.fighter2.curHealth = profileHealth.value * 100f;
        GameplayController.runtime.gpInterface.gpoi.SetHealth();
    }

    /// <summary>
    /// Shows both ratings; on the sliders the stronger side fills its bar and the other gets the
    /// ratio, as the map levels panel shows them.
    /// </summary>
    void UpdateRatings()
    {
        if (profile == null || enemy == null)
            return;

        float profileValue = profile.GetRating();
        float enemyValue = enemy.GetRating();

        profileRating.text = Mathf.RoundToInt(profileValue).ToString();
        enemyRating.text = Mathf.RoundToInt(enemyValue).ToString();

        float stronger = Mathf.Max(profileValue, enemyValue);
        profileRating_slider.value = stronger > 0f ? profileValue / stronger : 0f;
        enemyRating_slider.value = stronger > 0f ? enemyValue / stronger : 0f;
    }

    void BuildTweakSliders()
    {
        if (baseTweakSliders != null)
            return;

        baseTweakSliders = new UISlider[]
        {
            armour, shieldArmour, attack1Power, speed,
            blockRatio, blockFrequency, stayOnBlockMin, stayOnBlockMax,
            attackRatio, attackFrequency,
            attacksIgnoreRestrictRatio, attacks1Ratio, attacks2Ratio, null, unbreakableAttacksRatio,
            reactionRatio, reactionIgnoreRestrictRatio, reactionBlockRatio, reactionAttackRatio, reactionAttack1, reactionAttack2,
            useAIForceRatio, restrictRatio,
            maxSameAttacksPerOneTime, maxAttacks1PerOneTime, maxAttacks2PerOneTime, maxBlockAttacksPerOneTime, maxReactionAttacksPerOneTime,
            missedHitsRatio, maxMissedHits, mhBlockRatio, mhAttackRatio, mhReactionRatio, mhUseAIForce,
            maxMissedHitsB, mhbAttackRatio, mhbReactionRatio, mhbUseAIForce, maxMissedHitsA
        };

        actualTweakSliders = new UISlider[]
        {
            actualArmour, actualShieldArmour, actualA1Power, actualSpeed,
            actualBlockRatio, actualBlockFrequency, actualStayOnBlockMin, actualStayOnBlockMax,
            actualAttackRatio, actualAttackFrequency,
            actualAttacksIgnoreRestrictRatio, actualAttacks1Ratio, actualAttacks2Ratio, null, actualUnbreakableAttacksRatio,
            actualReactionRatio, actualReactionIgnoreRestrictRatio, actualReactionBlockRatio, actualReactionAttackRatio, actualReactionAttack1, actualReactionAttack2,
            actualUseAIForceRatio, actualRestrictRaio,
            actualMaxSameAttacksPerOneTime, actualMaxAttacks1PerOneTime, actualMaxAttacks2PerOneTime, actualMaxBlockAttacksPerOneTime, actualMaxReactionAttacksPerOneTime,
            actualMissedHitsRatio, actualMaxMissedHits, actualMhBlockRatio, actualMhAttackRatio, actualMhReactionRatio, actualMhUseAIForce,
            actualMaxMissedHitsB, actualMhbAttackRatio, actualMhbReactionRatio, actualMhbUseAIForce, actualMaxMissedHitsA
        };

        limitTweakSliders = new UISlider[]
        {
            limitArmour, limitShieldArmour, limitA1Power, limitSpeed,
            limitBlockRatio, limitBlockFrequency, limitStayOnBlockMin, limitStayOnBlockMax,
            limitAttackRatio, limitAttackFrequency,
            limitAttacksIgnoreRestrictRatio, limitAttacks1Ratio, limitAttacks2Ratio, null, limitUnbreakableAttacksRatio,
            limitReactionRatio, limitReactionIgnoreRestrictRatio, limitReactionBlockRatio, limitReactionAttackRatio, limitReactionAttack1, limitReactionAttack2,
            limitUseAIForceRatio, limitRestrictRatio,
            limitMaxSameAttacksPerOneTime, limitMaxAttacks1PerOneTime, limitMaxAttacks2PerOneTime, limitMaxBlockAttacksPerOneTime, limitMaxReactionAttacksPerOneTime,
            limitMissedHitsRatio, limitMaxMissedHits, limitMhBlockRatio, limitMhAttackRatio, limitMhReactionRatio, limitMhUseAIForce,
            limitMaxMissedHitsB, limitMhbAttackRatio, limitMhbReactionRatio, limitMhbUseAIForce, limitMaxMissedHitsA
        };
    }

    /// <summary>
    /// The stats' base tweaks in Tweaks order, as GamePlayAI.GetBaseTweaksFromEnemy reads them.
    /// </summary>
    static float[] StatsTweaks(EnemyStats stats)
    {
        return new float[]
        {
            stats.armour, stats.shieldArmour, stats.attackPow, stats.speed,
            stats.blockRatio, stats.blockFrequency, stats.stayOnBlockMin, stats.stayOnBlockMax,
            stats.attackRatio, stats.attackFrequency,
            stats.attacksIgnoreRestrictRatio, stats.attacks1Ratio, stats.attacks2Ratio, stats.attacksReservedRatio, stats.unbreakableAttacksRatio,
            stats.reactionRatio, stats.reactionIgnoreRestrictRatio, stats.reactionBlockRatio, stats.reactionAttackRatio, stats.reactionAttack1, stats.reactionAttack2,
            stats.useAIForceRatio, stats.restrictRatio,
            stats.maxSameAttacksPerOneTime, stats.maxAttacks1PerOneTime, stats.maxAttacks2PerOneTime, stats.maxBlockAttacksPerOneTime, stats.maxReactionAttacksPerOneTime,
            stats.missedHitsRatio, stats.maxMissedHits, stats.mhBlockRatio, stats.mhAttackRatio, stats.mhReactionRatio, stats.mhUseAIForce,
            stats.maxMissedHitsB, stats.mhbAttackRatio, stats.mhbReactionRatio, stats.mhbUseAIForce, stats.maxMissedHitsA
        };
    }

    /// <summary>
    /// Each tweak is placed on its slider between the bounds the AI keeps for it (speed 0.5 to
    /// 1.5, stay on block 0 to 10, the per-time caps 1 to 11 and so on), and its value is written
    /// on the slider's label.
    /// </summary>
    void ShowTweaks(UISlider[] sliders, float[] values, GamePlayAI ai)
    {
        for (int i = 0; i < sliders.Length; i++)
        {
            if (sliders[i] == null)
                continue;

            ShowSlider(sliders[i], Mathf.InverseLerp(ai.minTweakValue[i], ai.maxTweakValue[i], values[i]), values[i].ToString("0.##"));
        }
    }

    void ShowSpeed(UISlider slider, float value)
    {
        ShowSlider(slider, value / GameplayController.runtime.maxSpeed, value.ToString("F2"));
    }

    /// <summary>
    /// Sets the slider and, when it is a NamedSlider, the value label beside it. Showing a value
    /// does not run the slider's handlers (the cloth and helmet sliders write to the items).
    /// </summary>
    void ShowSlider(UISlider slider, float sliderValue, string text)
    {
        UIProgressBar before = UIProgressBar.current;
        UIProgressBar.current = slider;
        slider.value = sliderValue;
        UIProgressBar.current = before;

        NamedSlider named = slider.GetComponent<NamedSlider>();
        if (named != null)
            named.value_lbl.text = text;
    }

    static int ItemMultiplyer(BaseItem item)
    {
        return item != null ? item.itemMultiplyer : 0;
    }

    static float ItemSpeed(BaseItem item)
    {
        return item != null ? item.itemSpeed : 0f;
    }
}
