/*
 * Drives a computer-controlled fighter from a set of behaviour numbers, called tweaks, kept per
 * index: stats, action ratios, frequencies and run caps. Before a fight, SetMode(BeforeFight)
 * loads base values from fighter.enemyStats and may shift them by rating and loss history into
 * bfTweaks, from which limitTweaks and actualTweaks are seeded. During a fight Update recomputes
 * limits from health and statistic rules at fixed steps, moves the actual values toward those
 * limits over time, and times attack, block and unblock decisions from the actual values. Random
 * spreads are added at the base, limit and actual stages, and values are held inside the per-index
 * bounds set in Awake. AddDamaged and StartReaction trigger further attacks, blocks and reactions
 * outside the regular timers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// As a MonoBehaviour, Unity calls Awake once when it is created and Update every frame; Init must
/// give it a fighter before Update does anything.
/// </summary>
public class GamePlayAI : MonoBehaviour
{

    /// <summary>
    /// Supplies enemyStats, the opponent, character state and animation; almost every method reads
    /// it, and Update does nothing while it is null.
    /// </summary>
    public EnemyFighter fighter;
    /// <summary>
    /// Backing field of curMode; Update acts only while it is AIMode.InFight.
    /// </summary>
    public AIMode _curMode;
    public bool isBFCorrectEnemyTweaks; // use rating, profile history and rating correction
    /// <summary>
    /// Also gates StartReaction, so reactions, including those raised by missed hits, need it set.
    /// </summary>
    public bool isRTAI_active = false; // use real time correct
    /// <summary>
    /// When false, RTAI_passive returns at once, so no timed attacks or blocks are made even though
    /// limits and actual values keep moving.
    /// </summary>
    public bool isRTAI_passive = true; // use tweaks for controll enemy
    /// <summary>
    /// Time.time at which each button's ability was last started by PlaySet; GetAvailableAbilities
    /// compares it with the button cooldowns.
    /// </summary>
    private Dictionary<AbilityButton, float> m_abilityButtonsLastUsageTime = new Dictionary<AbilityButton, float>(3);

    // Delays and misc
    float delayAttack;
    /// <summary>
    /// Seconds between block attempts, from BlockFrequency; delayIdle below is how long a block is
    /// held, drawn between StayOnBlockMin and StayOnBlockMax.
    /// </summary>
    float delayBlock;
    float delayIdle;
    float delayAttackFromBlock;
    /// <summary>
    /// Running timers counted up by Time.deltaTime in RTAI_passive and compared with the delays
    /// above; Init sets them to zero.
    /// </summary>
    float curDelayAttack;
    float curDelayBlock;
    float curDelayIdle;

    // Eqs rulles coefficients
    public float ruleBF1;
    /// <summary>
    /// Rule outputs recomputed by CountRules on each limit correction; RulesValue reads rule1 and
    /// rule2, and rule7 acts through use7MaxPercent instead of a value.
    /// </summary>
    public float rule1;
    public float rule2;
    public float rule3;
    public float rule4;
    public float rule5;
    public float rule6;
    public float rule7;
    public int sameAttacksNum;
    /// <summary>
    /// Run-length counters for the caps checked in ChooseAttack and StartReaction; each goes back
    /// to 0 when its cap is passed or its run is broken.
    /// </summary>
    int numA1PerOneTime;
    int numA2PerOneTime;
    int numBlockAttacksPerOneTime;
    int numReactionAttacksPerOneTime;
    /// <summary>
    /// Hits taken, counted by AddDamaged in total, while blocking (B) and while attacking (A); each
    /// counter resets when its own threshold fires.
    /// </summary>
    int curMissedHits;
    int curMissedHitsB;
    int curMissedHitsA;

    /// <summary>
    /// Set true by ChooseAttack after an attack when the UnbreakableAttacksRatio roll passes;
    /// nothing in this class sets it back to false.
    /// </summary>
    public bool isUnbreakableAttack;
    /// <summary>
    /// Passed to fighter.PlaySet as its second argument for A1 and fallback attacks; it is set just
    /// before an attack and cleared after it, or cleared when a cap is passed.
    /// </summary>
    public bool isAttackIgnoreRestrict;

    /// <summary>
    /// All of these arrays are indexed by (int)Tweaks, and the loaders here fill indexes 0 to 38.
    /// Values flow from baseTweaks to bfTweaks to limitTweaks, then actualTweaks_WORandom moves
    /// toward the limit and actualTweaks is that value plus a fresh spread.
    /// </summary>
    public float[] baseTweaks = new float[(int)Tweaks.Last]; // apsulutes values
    public float[] bfTweaks = new float[(int)Tweaks.Last]; // tweaks changed by battling foctors
    public float[] actualTweaks = new float[(int)Tweaks.Last]; // current tweaks depends on limits
    public float[] actualTweaks_WORandom = new float[(int)Tweaks.Last]; // current tweaks without random
    /// <summary>
    /// ClampLimit keeps each entry inside a window around a fresh draw of the base value.
    /// </summary>
    public float[] limitTweaks = new float[(int)Tweaks.Last]; // tweaks changed by profile history and rating and base tweaks in some time steps
    public float[] randomBaseTweaks = new float[(int)Tweaks.Last]; // random for changing bf correckted tweaks
    public float[] randomLimitTweaks = new float[(int)Tweaks.Last]; // random for change limit correcked tweaks
    public float[] randomActualTweaks = new float[(int)Tweaks.Last]; // random for actual tweaks
    /// <summary>
    /// Per-tweak gain on the rule correction in RTCorrectTweakLimits.
    /// </summary>
    public float[] rules_k = new float[(int)Tweaks.Last]; // rule k
    /// <summary>
    /// Units per second by which actualTweaks_WORandom moves toward its limit, set by
    /// GetActualSpeed when a limit changes; its sign also gives ClampActual its direction.
    /// </summary>
    public float[] actualSpeed = new float[(int)Tweaks.Last]; // what values change actual tweaks
    /// <summary>
    /// Hard bounds per tweak, filled in Awake; TweakRange is their difference, and the percentages
    /// in this class are percentages of that range.
    /// </summary>
    public float[] maxTweakValue = new float[(int)Tweaks.Last];
    public float[] minTweakValue = new float[(int)Tweaks.Last];
    /// <summary>
    /// Percent-of-range caps on how far a limit may go below (minLimit, taken by absolute value) or
    /// above (maxLimit) the base draw in ClampLimit.
    /// </summary>
    public float[] minLimit = new float[(int)Tweaks.Last];
    public float[] maxLimit = new float[(int)Tweaks.Last];
    /// <summary>
    /// Per-tweak percent added together with enemyStats.sourceOffset to the base draw when offset
    /// is set for that tweak.
    /// </summary>
    public float[] localOffset = new float[(int)Tweaks.Last];
    /// <summary>
    /// Percent of range added to the base draw while use7MaxPercent is on and the tweak is flagged
    /// in enemyLifeLimitCorrectionParams.
    /// </summary>
    public float[] rule7_localOffset = new float[(int)Tweaks.Last];

    /// <summary>
    /// True makes BFCorrect and RTCorrectTweakLimits add a share of the tweak range; false makes
    /// them scale the value by a factor.
    /// </summary>
    public bool[] abs = new bool[(int)Tweaks.Last]; // rule use percent or %
    /// <summary>
    /// Read by the Base case of GetRandomizedTweak.
    /// </summary>
    public bool[] offset = new bool[(int)Tweaks.Last]; // add offset from source

    /// <summary>
    /// Stops RTAI_passive and the missed-hit and reaction actions, and lets Block(true) skip its
    /// BlockRatio roll; limits and actual values still move.
    /// </summary>
    public bool isManual; // disable AI
    /// <summary>
    /// True until correctStartDelay seconds of fighting have passed; while true,
    /// RTCorrectTweakLimits skips the rules and only re-spreads and clamps the limits.
    /// </summary>
    private bool isDelayed;
    /// <summary>
    /// Counts toward enemyStats.correctTimestep in RTAI_active and restarts when a limit correction
    /// runs.
    /// </summary>
    private float curCorrectLimitTime;
    /// <summary>
    /// Fight time counted by Update until it passes correctStartDelay; BBFInit sets it back to zero
    /// for the next fight.
    /// </summary>
    private float curCorrectTimeSinceStartGP;
    /// <summary>
    /// Counts toward timeStepForMovingActual and doubles as the elapsed time for each movement
    /// step.
    /// </summary>
    private float curCorrectActualTime;
    /// <summary>
    /// Set by CountRule7 when health falls to rule7_healthLimit or below; for flagged tweaks it
    /// switches the percent cap, the movement time and an extra base offset.
    /// </summary>
    private bool use7MaxPercent; // use max percent from rule7

    //BS related
    public string sameSetName = string.Empty;
    /// <summary>
    /// Pending missed-hit actions raised by AddDamaged and cleared by the DoMH methods;
    /// StartReaction also sets isMHBlock around one call so Block(true) skips the BlockRatio roll.
    /// </summary>
    public bool isMHAttack;
    public bool isMHBlock;
    public bool isMHReaction;
    /// <summary>
    /// Chosen together with a pending missed-hit attack and copied to fighter.isAIForced when
    /// DoMHAttack runs that attack.
    /// </summary>
    private bool isMHForce;
    /// <summary>
    /// True only during the StartReaction call made by DoMHReaction; it makes the ReactionRatio
    /// roll pass and skips the reaction cap.
    /// </summary>
    private bool reactionFromMH;
    //BS related end

    // Correcting params for tweaks
    public CorrectingParams reverseCorrectionParams = new CorrectingParams();
    /// <summary>
    /// Each selector answers, per tweak through GetBool, whether a correction touches that tweak:
    /// bfRating for BFCorrect, bfHistory for UseBF2 and the rule7 gating, profileLife for rule1,
    /// analyze for rule2 and enemyLifeLimit for rule7. reverseCorrectionParams above flips the sign
    /// of the rule correction for its flagged tweaks.
    /// </summary>
    public CorrectingParams bfRatingCorrectionParams = new CorrectingParams();
    public CorrectingParams bfHistoryCorrectionParams = new CorrectingParams();
    public CorrectingParams profileLifeCorrectionParams = new CorrectingParams();
    public CorrectingParams analyzeCorrectionParams = new CorrectingParams();
    public CorrectingParams enemyLifeLimitCorrectionParams = new CorrectingParams();
    public CorrectingParams profileBlockTimeCorrectionParams = new CorrectingParams();
    public CorrectingParams profileSameAttackCorrectionParams = new CorrectingParams();
    public CorrectingParams profileSameTypeSuccessfullAttackCorrectionParams = new CorrectingParams();

    /// <summary>
    /// Set true by BBFInit and possibly false by UseBF2; when false, tweaks flagged in
    /// bfHistoryCorrectionParams keep the normal percent cap and movement time even while rule7 is
    /// on.
    /// </summary>
    private bool isRule7Active = true;

    /// <summary>
    /// Direction for ClampActual, refreshed from actualSpeed before each tweak is moved.
    /// </summary>
    private bool isForward = true;

    //controlling tweaks
    public AIMode curMode
    {
        get
        {
            return _curMode;
        }
        set
        {
            _curMode = value;
        }
    }
    //controlling tweaks end

    public List<Ability> Abilities { get; set; }

    /// <summary>
    /// Stats supplied from outside for a bot; SetFighterParams uses these four in place of the
    /// tweaks when isPvP is on.
    /// </summary>
    public float MultiplayerBot_Attack { get; set; }

    public float MultiplayerBot_Armour { get; set; }

    public float MultiplayerBot_ShieldArmour { get; set; }

    public float MultiplayerBot_Speed { get; set; }

    //init
    void Awake()
    {
        // Upper bounds per index. Most tweaks are 0 to 100 percentages; speed is a 0.5 to 1.5
        // multiplier, the block hold times run to 10, the per-time attack caps to 11 and the
        // missed-hit caps to 31, where the top value means no cap.
        maxTweakValue[0] = 100f;
        maxTweakValue[1] = 100f;
        maxTweakValue[2] = 100f;
        maxTweakValue[3] = 1.5f; //speed
        maxTweakValue[4] = 100f;
        maxTweakValue[5] = 100f;
        maxTweakValue[6] = 10f; //stayOnBlock
        maxTweakValue[7] = 10f; //stayOnBlock
        maxTweakValue[8] = 100f;
        maxTweakValue[9] = 100f;
        maxTweakValue[10] = 100f;
        maxTweakValue[11] = 100f;
        maxTweakValue[12] = 100f;
        maxTweakValue[13] = 100f;
        maxTweakValue[14] = 100f;
        maxTweakValue[15] = 100f;
        maxTweakValue[16] = 100f;
        maxTweakValue[17] = 100f;
        maxTweakValue[18] = 100f;
        maxTweakValue[19] = 100f;
        maxTweakValue[20] = 100f;
        maxTweakValue[21] = 100f;
        maxTweakValue[22] = 100f;
        maxTweakValue[23] = 11f; //maxSameAttacksPerOneTime - use 11 for infinity
        maxTweakValue[24] = 11f; //maxAttacks1PerOneTime - use 11 for infinity
        maxTweakValue[25] = 11f; //maxAttacks2PerOneTime - use 11 for infinity
        maxTweakValue[26] = 11f; //maxBlockAttacksPerOneTime - use 11 for infinity
        maxTweakValue[27] = 11f; //maxReactionAttacksPerOneTime - use 11 for infinity
        maxTweakValue[28] = 100f;
        maxTweakValue[29] = 31f;//maxMissedHits - use 31 for infinity
        maxTweakValue[30] = 100f;
        maxTweakValue[31] = 100f;
        maxTweakValue[32] = 100f;
        maxTweakValue[33] = 100f;
        maxTweakValue[34] = 31f; //maxMissedHitsB - use 31 for infinity
        maxTweakValue[35] = 100f;
        maxTweakValue[36] = 100f;
        maxTweakValue[37] = 100f;
        maxTweakValue[38] = 31; //maxMissedHitsA - use 31 for infinity

        // Lower bounds; the count caps and missed-hit caps start at 1, so clamped values for them
        // cannot reach 0.
        minTweakValue[0] = 0f;
        minTweakValue[1] = 0f;
        minTweakValue[2] = 0f;
        minTweakValue[3] = 0.5f;//speed
        minTweakValue[4] = 0f;
        minTweakValue[5] = 0f;
        minTweakValue[6] = 0f; //stayOnBlock
        minTweakValue[7] = 0f; //stayOnBlock
        minTweakValue[8] = 0f;
        minTweakValue[9] = 0f;
        minTweakValue[10] = 0f;
        minTweakValue[11] = 0f;
        minTweakValue[12] = 0f;
        minTweakValue[13] = 0f;
        minTweakValue[14] = 0f;
        minTweakValue[15] = 0f;
        minTweakValue[16] = 0f;
        minTweakValue[17] = 0f;
        minTweakValue[18] = 0f;
        minTweakValue[19] = 0f;
        minTweakValue[20] = 0f;
        minTweakValue[21] = 0f;
        minTweakValue[22] = 0f;
        minTweakValue[23] = 1f; //maxSameAttacksPerOneTime
        minTweakValue[24] = 1f; //maxAttacks1PerOneTime
        minTweakValue[25] = 1f; //maxAttacks2PerOneTime
        minTweakValue[26] = 1f; //maxBlockAttacksPerOneTime
        minTweakValue[27] = 1f; //maxReactionAttacksPerOneTime
        minTweakValue[28] = 0f;
        minTweakValue[29] = 1f; //maxMissedHits
        minTweakValue[30] = 0f;
        minTweakValue[31] = 0f;
        minTweakValue[32] = 0f;
        minTweakValue[33] = 0f;
        minTweakValue[34] = 1f; //maxMissedHitsB
        minTweakValue[35] = 0f;
        minTweakValue[36] = 0f;
        minTweakValue[37] = 0f;
        minTweakValue[38] = 1f; //maxMissedHitsA
    }

    public void InitCorrParams()
    {
        // Replaces eight of the correction selectors with fresh instances; reverseCorrectionParams
        // is not replaced and keeps its flags.
        bfRatingCorrectionParams = new CorrectingParams();
        profileLifeCorrectionParams = new CorrectingParams();
        bfHistoryCorrectionParams = new CorrectingParams();
        analyzeCorrectionParams = new CorrectingParams();
        profileBlockTimeCorrectionParams = new CorrectingParams();
        profileSameAttackCorrectionParams = new CorrectingParams();
        profileSameTypeSuccessfullAttackCorrectionParams = new CorrectingParams();
        enemyLifeLimitCorrectionParams = new CorrectingParams();
    }

    public void Init(EnemyFighter curFighter)
    {
        // The fighter is stored first because SetMode(BeforeFight) reads its enemyStats straight
        // away; the three decision timers then start from zero.
        fighter = curFighter;
        SetMode(AIMode.BeforeFight);
        curDelayBlock = 0f;
        curDelayIdle = 0f;
        curDelayAttack = 0f;
    }
    //init end

    //change mode and start moth
    public void SetMode(AIMode mode)
    {
        // The mode is stored before the switch so the BeforeFight work sees it; GetSourceTweaks
        // and GetSourceActualTweaks reset limits and actual values only when the mode is not
        // InFight.
        curMode = mode;
        switch (curMode)
        {
            case AIMode.Inactive:
                {
                    // Do nothing
                } break;

            // Rebuilds everything from enemyStats: BBFInit seeds limits and actual values, then
            // BFSetEnemyTweaks applies rating and history corrections and loads the per-tweak
            // settings.
            case AIMode.BeforeFight:
                {
                    BBFInit();
                    BFSetEnemyTweaks();
                } break;

            // Switching to InFight does no work here; Update starts acting from the next frame.
            case AIMode.InFight:
                {

                } break;
        }
    }

    public void BBFInit()
    {
        // Rule7 is re-enabled and the start-delay timer restarts, so the first correctStartDelay
        // seconds of the next fight run without rule corrections.
        isRule7Active = true;
        GetSourceActualTweaks();
        curCorrectTimeSinceStartGP = 0f;
    }

    public void BFSetEnemyTweaks()
    {
        // Ratings are recalculated before the null check, so this runs even when there is no
        // fighter to tweak.
        GameplayController.runtime.RatingCalculate();
        
        // Returns before any tweak or fighter stat is touched when the fighter or its character
        // data is missing.
        if (fighter == null || fighter.character.character == null)
            return;
        // Reloads baseTweaks; UseBF2 edits them in place, so it has to run after this and before
        // BFCorrect reads them.
        GetSourceTweaks();
        // With BF on and the AI computing, bfTweaks get rating correction; otherwise they are just
        // a randomised copy of the base.
        if (GameplayController.runtime.isBFUsing && GameplayController.runtime.isComputeAI)
        {
            // BF2 applies when the opponent is a profile player who is in a level, has
            // winFirstCount of zero, and has spent more time and lost more fights there than the
            // enemy's ruleBF2 thresholds.
            if (fighter.opponent is ProfileFighter &&
                GlobalDataKeeper.runtime.selectedProfile.gameProgress.currentLevel != string.Empty &&
                GlobalDataKeeper.runtime.selectedProfile.gameProgress.currentLevel != "NULL" &&
                GlobalDataKeeper.runtime.selectedProfile.gameProgress.winFirstCount == 0 &&
                GlobalDataKeeper.runtime.selectedProfile.GetCurrentLevelProgress().stats.overallTime > fighter.enemyStats.ruleBF2_overallTime &&
                GlobalDataKeeper.runtime.selectedProfile.gameProgress.looseFightsCount > fighter.enemyStats.ruleBF2_looses)
                UseBF2();
            
            // Runs whether or not BF2 was applied, so BF2 adds to the rating correction.
            BFCorrect();
        }
        else
            SetBFTweaksFromSource();
        // The random, rules_k, abs, offset and limit arrays are loaded after this call and after
        // BFCorrect, so those two use the values the arrays held before; later calls such as
        // ResetDelays and RTCorrectTweakLimits use the new ones.
        SetTweaksFromBF();
        SetRandomTweaksFromSource();
        SetRulesKFromSource();
        SetAbsFromSource();
        SetOffsetFromSource();
        SetMaxLimitsFromSource();
        SetMinLimitsFromSource();
        // The delays are derived from the actual values that were just set, and SetFighterParams
        // then pushes the stats to the fighter.
        SetAttackDelay();
        SetBlockDelay();
        SetIdleDelay();
        SetFighterParams();
    }

    private void SetFighterParams()
    {
        // Without an animator nothing is applied, not even the stats that do not involve it.
        if (fighter == null || fighter.anim == null)
            return;

        // Outside PvP the stats come from the tweaks Armour to Speed. In PvP they come from the bot properties,
        // whatever the tweaks say.
        if (!GameplayController.runtime.isPvP)
        {
            fighter.armour = actualTweaks[(int)Tweaks.Armour];
            fighter.shieldArmour = actualTweaks[(int)Tweaks.ShieldArmour];
            fighter.attack = actualTweaks[(int)Tweaks.AttackPower];
            fighter.anim.SpeedModifyer = actualTweaks[(int)Tweaks.Speed];
        }
        else
        {
            fighter.armour =  MultiplayerBot_Armour;
            fighter.shieldArmour =  MultiplayerBot_ShieldArmour;
            fighter.attack =  MultiplayerBot_Attack;
            fighter.anim.SpeedModifyer =  MultiplayerBot_Speed;
        }
    }
    
    /// <summary>
    /// Used when BF is off: each bfTweaks entry is a fresh base draw with no rating change.
    /// </summary>
    private void SetBFTweaksFromSource() // only for no bf game
    {
        for (int i = 0; i < bfTweaks.Length; i++)
            bfTweaks[i] = GetRandomizedTweak(TweakType.Base, (Tweaks)i);
    }
    /// <summary>
    /// Shifts baseTweaks for each tweak flagged in bfHistoryCorrectionParams by
    /// ruleBF2_correctSourcePercent, scaling the value when ruleBF2_abs is set and otherwise adding
    /// that percent of the range. For 10 percent, a base of 50 on range 100 becomes 55 scaled or 60
    /// added. The change lasts until GetBaseTweaksFromEnemy reloads baseTweaks.
    /// </summary>
    public void UseBF2()
    {
        if (fighter.enemyStats.ruleBF2_useCorrectSource)
            for (int i = 0; i < baseTweaks.Length; i++)
            {
                if (!bfHistoryCorrectionParams.GetBool((Tweaks)i))
                    continue;
                if (fighter.enemyStats.ruleBF2_abs)
                    baseTweaks[i] *= 1f + (fighter.enemyStats.ruleBF2_correctSourcePercent / 100f);
                else
                    baseTweaks[i] += fighter.enemyStats.ruleBF2_correctSourcePercent * TweakRange(i) / 100f;
            }
        // Set whether or not the source was corrected; GetMaxPercentCorrection and
        // GetTimeForMoveActualToLimit read it.
        isRule7Active = fighter.enemyStats.ruleBF2_useRule7;
    }

    /// <summary>
    /// Width of a tweak's allowed band, used to turn percentages into units: 100 for armour, 1 for
    /// speed, 10 for the block hold times and 30 for maxMissedHits.
    /// </summary>
    private float TweakRange(int tweakNum)
    {
        return (maxTweakValue[tweakNum] - minTweakValue[tweakNum]);
    }

    /// <summary>
    /// Builds bfTweaks from the base draw and, for tweaks flagged in bfRatingCorrectionParams,
    /// shifts them by ruleBF1 percent. With ruleBF1 of 10 and a base of 50 on range 100, an abs
    /// tweak becomes 60 and any other 55; speed at 1.0 becomes 1.1 either way.
    /// </summary>
    public void BFCorrect()
    {
        ruleBF1 = 0;
        CountRuleBF1();
        for (int i = 0; i < bfTweaks.Length; i++)
        {
            // Every tweak gets a base draw; the flagged branch below replaces it with a new draw,
            // so its spread differs from this one.
            bfTweaks[i] = GetRandomizedTweak(TweakType.Base, (Tweaks)i);
            if (bfRatingCorrectionParams.GetBool((Tweaks)i))
            {
                if (abs[i])
                    bfTweaks[i] = GetRandomizedTweak(TweakType.Base, (Tweaks)i) + (ruleBF1 * TweakRange(i) / 100);
                else
                    bfTweaks[i] = GetRandomizedTweak(TweakType.Base, (Tweaks)i) * (1 + ruleBF1 / 100);
            }
        }
    }

    /// <summary>
    /// Positive when the opponent's rating is higher, so a stronger opponent pushes flagged tweaks
    /// up; ruleBF1_k of 0.05 with ratings 1200 against 1000 gives 10.
    /// </summary>
    private void CountRuleBF1()
    {
        ruleBF1 = (fighter.enemyStats.ruleBF1_k * (fighter.opponent.Rating - fighter.Rating));
    }

    /// <summary>
    /// Copies bfTweaks into the limits, adds the limit spread, clamps, and sets both actual tracks
    /// to the limit.
    /// </summary>
    public void SetTweaksFromBF()
    {
        for (int i = 0; i < actualTweaks.Length; i++)
        {
            float prevLim = limitTweaks[i];
            // The spread call reads limitTweaks, so the bf value has to be stored there first.
            limitTweaks[i] = bfTweaks[i];
            limitTweaks[i] = GetRandomizedTweak(TweakType.Limit, (Tweaks)i);
            ClampLimit(i);
            actualTweaks[i] = actualTweaks_WORandom[i] = limitTweaks[i];

            // Actual already equals the new limit here, so GetActualSpeed gives zero and the
            // actual values hold still until a later limit change.
            if (limitTweaks[i] != prevLim)
                GetActualSpeed(i);
        }


        // Refreshes the tuning display when one is present.
        if (FightTestTuning.runtime != null)
            FightTestTuning.runtime.UpdateActual();
    }

    //BF
    private void GetSourceTweaks()
    {
        // Outside a fight the limits are seeded from the base draw; in a fight only baseTweaks are
        // reloaded.
        GetBaseTweaksFromEnemy();
        if (curMode != AIMode.InFight)
            for (int i = 0; i < baseTweaks.Length; i++)
            {
                limitTweaks[i] = GetRandomizedTweak(TweakType.Base, (Tweaks)i);
            }
    }

    /// <summary>
    /// Outside a fight, limit, actual and unrandomised actual all take one shared base draw, so the
    /// fight starts with no gap between actual values and limits.
    /// </summary>
    public void GetSourceActualTweaks()// when fight start
    {
        GetBaseTweaksFromEnemy();
        if (curMode != AIMode.InFight)
            for (int i = 0; i < baseTweaks.Length; i++)
            {
                limitTweaks[i] = actualTweaks[i] = actualTweaks_WORandom[i] =
                    GetRandomizedTweak(TweakType.Base, (Tweaks)i);
            }
        if (FightTestTuning.runtime != null)
            FightTestTuning.runtime.UpdateActual();
    }

    /// <summary>
    /// Pins each limit to the current actual value; actualSpeed is not recomputed here.
    /// </summary>
    public void SetLimitFromActual()
    {
        for (int i = 0; i < limitTweaks.Length; i++)
        {
            limitTweaks[i] = actualTweaks[i];
        }
    }
    //change mode and start moth end

    //delays
    public void ResetDelays()
    {
        // Rebuilds limits and actual values from bfTweaks, which are not recomputed, then derives
        // the three delays again.
        GetSourceTweaks();
        SetTweaksFromBF();
        SetAttackDelay();
        SetBlockDelay();
        SetIdleDelay();
    }

    /// <summary>
    /// Seconds between attack attempts: frequencyBaseTime divided by AttackFrequency, so base 10
    /// and frequency 5 give 2 seconds. A frequency of zero or less gives 10000 seconds.
    /// </summary>
    public void SetAttackDelay()
    {
        if (actualTweaks[(int)Tweaks.AttackFrequency] > 0f)
            delayAttack = GameplayController.runtime.frequencyBaseTime / actualTweaks[(int)Tweaks.AttackFrequency];
        else
            delayAttack = 10000f;
    }
    /// <summary>
    /// Same formula for block attempts from BlockFrequency; zero or less gives 100000 seconds.
    /// </summary>
    public void SetBlockDelay()
    {
        if (actualTweaks[(int)Tweaks.BlockFrequency] > 0f)
            delayBlock = GameplayController.runtime.frequencyBaseTime / actualTweaks[(int)Tweaks.BlockFrequency];
        else
            delayBlock = 100000f;
    }
    /// <summary>
    /// Draws the hold time for the next block between StayOnBlockMin and StayOnBlockMax;
    /// Block(true) calls this each time a block starts.
    /// </summary>
    private void SetIdleDelay()
    {
        delayIdle = UnityEngine.Random.Range(actualTweaks[(int)Tweaks.StayOnBlockMin], actualTweaks[(int)Tweaks.StayOnBlockMax]);
    }
    //delays end

    //Update move
    void Update()
    {
        // Nothing runs without a fighter, outside InFight, while paused or when the AI is not
        // computing, and the timers do not advance in those frames.
        if (fighter == null)
            return;
        if (curMode != AIMode.InFight)
            return;
        if (GameplayController.runtime.isFightPaused)
            return;
        if (!GameplayController.runtime.isComputeAI)
            return;

        // The start-delay timer counts fight time until it passes correctStartDelay; meanwhile
        // isDelayed keeps the rules out of limit correction.
        if (curCorrectTimeSinceStartGP <= fighter.enemyStats.correctStartDelay)
        {
            curCorrectTimeSinceStartGP += Time.deltaTime;
            if (!isDelayed)
                isDelayed = true;
        }
        else
            if (isDelayed)
                isDelayed = false;

        // Limits are corrected before actual values move, and decisions come last, so they use
        // this frame's actual values.
        RTAI_active();
        MoveActualTweaksToLimits();

        if (!isManual)
            RTAI_passive();

        if (FightTestTuning.runtime != null)
            FightTestTuning.runtime.UpdateActual();
    }

    private void RTAI_passive()
    {
        // Also stops when isRTAI_passive is off, leaving the fighter without timed attacks and
        // blocks.
        if (!isRTAI_passive || !GameplayController.runtime.isComputeAI)
            return;

        // Speed is pushed to the play set every frame because actualTweaks[(int)Tweaks.Speed] keeps moving.
        fighter.character.playSet.SpeedModifyer = actualTweaks[(int)Tweaks.Speed];
        fighter.MathReinit();
        
        // The attack timer runs in every active frame; ChooseAttack derives the delay again from
        // the current AttackFrequency before the timer restarts.
        curDelayAttack += Time.deltaTime;
        if (curDelayAttack >= delayAttack)
        {
            ChooseAttack();
            curDelayAttack = 0f;
        }
        // The block timer runs only while not blocking. When it fires both timers restart even if
        // Block(true) lost its BlockRatio roll, so the next try waits another full delayBlock.
        if (!fighter.character.isBlock)
        {
            curDelayBlock += Time.deltaTime;
            if (curDelayBlock >= delayBlock)
            {
                if (!fighter.character.isBlock)
                    Block(true);
                curDelayBlock = 0f;
                curDelayIdle = 0f;
            }
        }
        // Checked after the block attempt, so a block started in this frame already counts this
        // frame's time toward its hold.
        if (fighter.character.isBlock)
        {
            curDelayIdle += Time.deltaTime;
            if (curDelayIdle >= delayIdle)
            {
                Block(false);
                curDelayIdle = 0f;
            }
        }
    }

    /// <summary>
    /// Decides whether to attack and with which type. With useLimits the AttackRatio roll, the
    /// block-attack cap and the A1 and A2 run caps apply; missed-hit attacks pass false to skip
    /// them. A1 or A2 is chosen by the weight of Attacks1Ratio against Attacks2Ratio.
    /// </summary>
    private void ChooseAttack(bool useLimits = true)
    {
        SetAttackDelay();
        // Random.Range on integers returns 0 to 99, so an AttackRatio of 30 lets about 30 of every
        // 100 tries through.
        if (useLimits && UnityEngine.Random.Range(0, 100) >= actualTweaks[(int)Tweaks.AttackRatio])
            return;

        // Set before the caps so that passing a cap can clear it again.
        if (UnityEngine.Random.Range(0, 100) < actualTweaks[(int)Tweaks.AttacksIgnoreRestrictRatio])
            isAttackIgnoreRestrict = true;

        if (useLimits)
        {
            // Attacks started from a block state extend the run; an attack from any other state
            // ends it.
            if (fighter.State == CharState.Block || fighter.State == CharState.AttackBlock)
            {
                numBlockAttacksPerOneTime++;
                // The value 11 means no cap. After the cap is passed the counter resets and
                // RestrictRatio decides whether to skip this attack.
                if (actualTweaks[(int)Tweaks.MaxBlockAttacks] != 11 && numBlockAttacksPerOneTime > actualTweaks[(int)Tweaks.MaxBlockAttacks])
                {
                    numBlockAttacksPerOneTime = 0;
                    isAttackIgnoreRestrict = false;
                    if (UnityEngine.Random.Range(0, 100) < actualTweaks[(int)Tweaks.RestrictRatio])
                        return;
                }
            }
            else
            {
                numBlockAttacksPerOneTime = 0;
            }
        }

        // This picks A1 over A2 in proportion to Attacks1Ratio and Attacks2Ratio. If both are 0 the ratio is NaN,
        // the compare is false, and no attack is played.
        if (UnityEngine.Random.Range(0f, 1f) < actualTweaks[(int)Tweaks.Attacks1Ratio] / (actualTweaks[(int)Tweaks.Attacks1Ratio] + actualTweaks[(int)Tweaks.Attacks2Ratio]))
        {
            // With MaxAttacks1 of 3, three A1 attacks in a row raise the count to 3; the fourth
            // finds the count at the cap, resets it to 0 and plays unless the RestrictRatio roll
            // cancels it. Picking A1 also ends any A2 run.
            if (useLimits)
            {
                // With 11 there is no cap. Otherwise, once the run length reaches the cap, the
                // count restarts and RestrictRatio may cancel this attack.
                if (actualTweaks[(int)Tweaks.MaxAttacks1] != 11 && numA1PerOneTime < actualTweaks[(int)Tweaks.MaxAttacks1])
                    numA1PerOneTime++;
                else
                    if (actualTweaks[(int)Tweaks.MaxAttacks1] != 11 && numA1PerOneTime >= actualTweaks[(int)Tweaks.MaxAttacks1])
                {
                    numA1PerOneTime = 0;
                    isAttackIgnoreRestrict = false;
                    if (UnityEngine.Random.Range(0, 100) < actualTweaks[(int)Tweaks.RestrictRatio])
                        return;
                }
                numA2PerOneTime = 0;
            }
            PlaySet(AnimTypes.A1);
        }
        else
            if (actualTweaks[(int)Tweaks.Attacks2Ratio] != 0)
        {
            if (useLimits)
            {
                if (actualTweaks[(int)Tweaks.MaxAttacks2] != 11 && numA2PerOneTime < actualTweaks[(int)Tweaks.MaxAttacks2])
                    numA2PerOneTime++;
                else
                    if (actualTweaks[(int)Tweaks.MaxAttacks2] != 11 && numA2PerOneTime >= actualTweaks[(int)Tweaks.MaxAttacks2])
                {
                    numA2PerOneTime = 0;
                    isAttackIgnoreRestrict = false;
                    if (UnityEngine.Random.Range(0, 100) < actualTweaks[(int)Tweaks.RestrictRatio])
                        return;
                }
                numA1PerOneTime = 0;
            }
            PlaySet(AnimTypes.A2);
        }
        else
        {
            // Reached when A1 lost the draw and A2 has no weight; the flag is cleared and no
            // unbreakable roll is made.
            isAttackIgnoreRestrict = false;
            return;
        }
        // Rolled after an attack was handed to PlaySet, whether or not the fighter accepted it.
        if (UnityEngine.Random.Range(0, 100) < actualTweaks[(int)Tweaks.UnbreakableAttacksRatio])
            isUnbreakableAttack = true;
        isAttackIgnoreRestrict = false;
    }

    /// <summary>
    /// Starts or ends a block. A block request is dropped when the BlockRatio roll fails, unless
    /// isMHBlock is set by a missed-hit or reaction path or isManual is on. The animation type is
    /// cast from 1 for a block and 0 for a release.
    /// </summary>
    public void Block(bool block)
    {
        if (block && !isMHBlock && UnityEngine.Random.Range(0, 100) >= actualTweaks[(int)Tweaks.BlockRatio] && !isManual)
            return;

        // prevIsBlock is set to the same value, so the character's previous and current block
        // state match after this call.
        fighter.character.isBlock = block;
        fighter.character.prevIsBlock = block;
        fighter.PlaySet((AnimTypes)(block ? 1 : 0), false);
        // Starting a block draws a new hold time; ending one derives the wait before the next
        // block again.
        if (block)
            SetIdleDelay();
        else
            SetBlockDelay();
    }

    /// <summary>
    /// Speed that closes the gap to the limit within the movement time: limit 60, actual 50 and 5
    /// seconds give 2 per second, and a lower limit gives a negative speed.
    /// </summary>
    private void GetActualSpeed(int tweakNum)
    {
        actualSpeed[tweakNum] = (limitTweaks[tweakNum] - actualTweaks[tweakNum]) / GetTimeForMoveActualToLimit(tweakNum); //k for move limit
    }

    /// <summary>
    /// Uses the rule7 movement time scaled by rule7_k under the same condition as
    /// GetMaxPercentCorrection; otherwise timeForMoveActualToLimit.
    /// </summary>
    private float GetTimeForMoveActualToLimit(int tweakNum)
    {
        return (use7MaxPercent && enemyLifeLimitCorrectionParams.GetBool((Tweaks)tweakNum) && (!bfHistoryCorrectionParams.GetBool((Tweaks)tweakNum) || isRule7Active)) ? (fighter.enemyStats.rule7_timeForMoveActualToLimit * fighter.enemyStats.rule7_k) : fighter.enemyStats.timeForMoveActualToLimit;
    }
    //Update move end

    //Update RTAI
    private void RTAI_active()
    {
        // Limit correction runs only with isRTAI_active; every correctTimestep seconds the limits
        // are recomputed and the timer restarts.
        if (!isRTAI_active || !GameplayController.runtime.isComputeAI)
            return;
        curCorrectLimitTime += Time.deltaTime;
        if (curCorrectLimitTime >= fighter.enemyStats.correctTimestep)
        {
            curCorrectLimitTime = 0f;
            RTCorrectTweakLimits();
        }
    }

    /// <summary>
    /// Recomputes each limit. After the start delay, the rules are counted and each limit becomes
    /// the base draw moved by val, built from RulesValue, rules_k and the range. RulesValue 20,
    /// rules_k 1 and range 100 give val 0.2, so an abs tweak gets base plus 20 and any other base
    /// times 1.2. Because val contains the range, speed (range 1) only gets a factor of 1.002.
    /// </summary>
    public void RTCorrectTweakLimits()
    {
        if (!isDelayed)
            CountRules();
        for (int i = 0; i < limitTweaks.Length; i++)
        {
            float prevLim = limitTweaks[i];
            // During the start delay this step is skipped, so the current limit is only re-spread
            // and clamped below.
            if (!isDelayed)
            {
                float val = (RulesValue((Tweaks)i) / 100 * rules_k[i] * TweakRange(i) / (100));
                if (abs[i])
                    limitTweaks[i] = GetRandomizedTweak(TweakType.Base, (Tweaks)i) + val * 100;
                else
                    limitTweaks[i] = GetRandomizedTweak(TweakType.Base, (Tweaks)i) * (1f + val);
            }
            // The limit spread is added to the limit as it now stands, and ClampLimit then keeps
            // it inside the window around a fresh base draw.
            limitTweaks[i] = GetRandomizedTweak(TweakType.Limit, (Tweaks)i);
            ClampLimit(i);

            // A changed limit gets a new speed from the current actual value, so actual values
            // head for the latest limit.
            if (limitTweaks[i] != prevLim)
                GetActualSpeed(i);
        }
    }

    //Rules
    private float RulesValue(Tweaks tweak)
    {
        // Averages rule1 and rule2 over the ones enabled for this tweak, then flips the sign when
        // the tweak is flagged as reversed. With both on, rule1 30 and rule2 10 give 20, or -20
        // reversed; with neither on the result is 0.
        int count = 0;

        float rVal = 0f;
        if (profileLifeCorrectionParams.GetBool((Tweaks)tweak))
        {
            rVal += rule1;
            count++;
        }
        if (analyzeCorrectionParams.GetBool((Tweaks)tweak))
        {
            rVal += rule2;
            count++;
        }

        return count == 0 ? 0f : rVal / count * (reverseCorrectionParams.GetBool((Tweaks)tweak) ? -1 : 1);
    }

    private int ActiveRuleCount(Tweaks tweak)
    {
        // Counts the same two selectors that RulesValue averages over, giving 0, 1 or 2.
        int count = 0;
        if (profileLifeCorrectionParams.GetBool(tweak))
            count++;

        if (analyzeCorrectionParams.GetBool(tweak))
            count++;

        return count;
    }

    //Actual
    public void MoveActualTweaksToLimits()
    {
        // Movement runs in steps of timeStepForMovingActual; the step uses the timer as its
        // elapsed time, so the timer is reset only after RTCorrectTweaksActual has read it.
        curCorrectActualTime += Time.deltaTime;
        if (curCorrectActualTime >= fighter.enemyStats.timeStepForMovingActual)
        {
            RTCorrectTweaksActual();
            curCorrectActualTime = 0f;
        }
    }

    private void RTCorrectTweaksActual()
    {
        // Advances each unrandomised actual value by speed times elapsed time without passing its
        // limit, then rebuilds the actual value from it plus a new spread, held to the hard
        // bounds. Value 50, speed 2, elapsed 0.5 and limit 60 give 51; starting from 59.5 it would
        // stop at 60.
        for (int i = 0; i < limitTweaks.Length; i++)
        {
            // Taken from the sign of the speed before each move, so a zero speed counts as moving
            // down.
            isForward = (actualSpeed[i] > 0f);
            actualTweaks_WORandom[i] += actualSpeed[i] * curCorrectActualTime;
            actualTweaks_WORandom[i] = ClampActual(actualTweaks_WORandom[i], limitTweaks[i]);

            actualTweaks[i] += actualSpeed[i] * curCorrectActualTime;
            actualTweaks[i] = ClampActual(actualTweaks[i], limitTweaks[i]);

            // Replaces the value computed above with the unrandomised track plus a new spread, so
            // spreads do not build up from step to step.
            actualTweaks[i] = GetRandomizedTweak(TweakType.Actual, (Tweaks)i);
            actualTweaks[i] = Mathf.Clamp(actualTweaks[i], minTweakValue[i], maxTweakValue[i]);
        }
    }

    private void ClampLimit(int tweakNum)
    {
        // Keeps the limit in a window around a fresh base draw. The window goes down by the
        // smaller of the percent cap and |minLimit| and up by the smaller of the cap and maxLimit,
        // both as percent of range, and stays inside the hard bounds. Base 50, cap 20, minLimit
        // -10 and maxLimit 30 give a window of 40 to 70, so a limit of 80 becomes 70.
        float source = GetRandomizedTweak(TweakType.Base, (Tweaks)tweakNum);
        float percentCorrection = GetMaxPercentCorrection(tweakNum);

        float min = 0f;
        float max = 0f;
        min = (percentCorrection > Mathf.Abs(minLimit[tweakNum])) ? Mathf.Abs(minLimit[tweakNum]) : percentCorrection;
        max = (percentCorrection > maxLimit[tweakNum]) ? maxLimit[tweakNum] : percentCorrection;

        min = Mathf.Clamp(source - min * TweakRange(tweakNum) / 100, minTweakValue[tweakNum], maxTweakValue[tweakNum]);
        max = Mathf.Clamp(source + max * TweakRange(tweakNum) / 100, minTweakValue[tweakNum], maxTweakValue[tweakNum]);

        limitTweaks[tweakNum] = Mathf.Clamp(limitTweaks[tweakNum], min, max);

        // Speed, index 3, is clamped again to 0.5 to 1.5, the same bounds Awake gives it.
        if (tweakNum == 3)
            limitTweaks[tweakNum] = Mathf.Clamp(limitTweaks[tweakNum], 0.5f, 1.5f);
    }

    /// <summary>
    /// Lets a moving value stop at its limit instead of passing it. Moving up, a value above the
    /// limit is cut to it; moving down or at zero speed, a value below the limit is raised to it.
    /// </summary>
    private float ClampActual(float actual, float limit)
    {
        if ((isForward && actual <= limit) || (!isForward && actual >= limit))
            return actual;
        return limit;
    }

    /// <summary>
    /// Returns the percent cap for ClampLimit: the rule7 cap times rule7_k when use7MaxPercent is
    /// on, the tweak is flagged for enemy-life correction, and it is either not flagged for history
    /// correction or rule7 is still active; otherwise maxPercentForCorrection.
    /// </summary>
    private float GetMaxPercentCorrection(int tweakNum)
    {
        return (use7MaxPercent && enemyLifeLimitCorrectionParams.GetBool((Tweaks)tweakNum) && (!bfHistoryCorrectionParams.GetBool((Tweaks)tweakNum) || isRule7Active)) ? (fighter.enemyStats.rule7_maxPercentCorrectForSource * fighter.enemyStats.rule7_k) : fighter.enemyStats.maxPercentForCorrection;
    }
    //Update RTAI end

    private void CountRules()
    {
        // Zeroes the rule outputs and recomputes them from the fight; CountRule7 also updates
        // use7MaxPercent, which changes the caps and offsets used in the same correction.
        rule1 = 0;
        rule2 = 0;
        rule3 = 0;
        rule4 = 0;
        rule5 = 0;
        rule6 = 0;
        CountRule1();
        CountRule2();
        CountRule3();
        CountRule4();
        CountRule5();
        CountRule6();
        CountRule7();
    }

    private void CountRule1()
    {
        // Health gap scaled by rule1_k, positive while the opponent has more health: opponent 80,
        // self 50 and rule1_k 0.5 give 15.
        rule1 = fighter.opponent.curHealth - fighter.curHealth;
        rule1 *= fighter.enemyStats.rule1_k;
    }

    private void CountRule2()
    {
        // rule2_k times the average of the enabled opponent-minus-own statistic differences. With
        // only AttackFrequency enabled, 3 against 2 and rule2_k of 10 give 10.
        rule2 = fighter.enemyStats.rule2_k;
        float sum = 0f;
        float numParams = 0f;
        if (fighter.enemyStats.rule2_compAFreq)
        {
            sum += fighter.opponent.statistic.AttackFrequency - fighter.statistic.AttackFrequency;
            numParams += 1;
        }
        if (fighter.enemyStats.rule2_compAFreqS)
        {
            sum += fighter.opponent.statistic.SuccessfullAttacksFrequency - fighter.statistic.SuccessfullAttacksFrequency;
            numParams += 1;
        }
        if (fighter.enemyStats.rule2_compA1R)
        {
            sum += fighter.opponent.statistic.A1Ratio - fighter.statistic.A1Ratio;
            numParams += 1;
        }
        if (fighter.enemyStats.rule2_compA1RS)
        {
            sum += fighter.opponent.statistic.SuccessfullA1Ratio - fighter.statistic.SuccessfullA1Ratio;
            numParams += 1;
        }
        if (fighter.enemyStats.rule2_compA2R)
        {
            sum += fighter.opponent.statistic.A2Ratio - fighter.statistic.A2Ratio;
            numParams += 1;
        }
        if (fighter.enemyStats.rule2_compA2RS)
        {
            sum += fighter.opponent.statistic.SuccessfullA2Ratio - fighter.statistic.SuccessfullA2Ratio;
            numParams += 1;
        }
        if (fighter.enemyStats.rule2_compBAFreq)
        {
            sum += fighter.opponent.statistic.BlockAttackFrequency - fighter.statistic.BlockAttackFrequency;
            numParams += 1;
        }
        if (fighter.enemyStats.rule2_compBAFreqS)
        {
            sum += fighter.opponent.statistic.SuccessfullBlockAttackFrequency - fighter.statistic.SuccessfullBlockAttackFrequency;
            numParams += 1;
        }
        // With no comparison enabled the sum is 0 and the divisor falls back to 1, so rule2
        // becomes 0.
        rule2 *= sum / (numParams != 0 ? numParams : 1);
    }

    private void CountRule3()
    {

    }
    private void CountRule4()
    {

    }
    private void CountRule5()
    {

    }
    private void CountRule6()
    {

    }

    private void CountRule7()
    {
        // Health exactly at rule7_healthLimit already turns rule7 on.
        if(fighter.curHealth <= fighter.enemyStats.rule7_healthLimit)
            use7MaxPercent = true;
        else
            use7MaxPercent = false;
    }
    //Rule end

    //Sources from enemyStats

    public void GetBaseTweaksFromEnemy()
    {
        // The index order here matches Awake, the other per-index loaders and the index 3 that
        // ClampLimit treats as speed; changing the order in one place means changing all of them.
        baseTweaks[0] = fighter.enemyStats.armour;
        baseTweaks[1] = fighter.enemyStats.shieldArmour;
        baseTweaks[2] = fighter.enemyStats.attackPow;
        baseTweaks[3] = fighter.enemyStats.speed;
        baseTweaks[4] = fighter.enemyStats.blockRatio;
        baseTweaks[5] = fighter.enemyStats.blockFrequency;
        baseTweaks[6] = fighter.enemyStats.stayOnBlockMin;
        baseTweaks[7] = fighter.enemyStats.stayOnBlockMax;
        baseTweaks[8] = fighter.enemyStats.attackRatio;
        baseTweaks[9] = fighter.enemyStats.attackFrequency;
        baseTweaks[10] = fighter.enemyStats.attacksIgnoreRestrictRatio;
        baseTweaks[11] = fighter.enemyStats.attacks1Ratio;
        baseTweaks[12] = fighter.enemyStats.attacks2Ratio;
        baseTweaks[13] = fighter.enemyStats.attacksReservedRatio;
        baseTweaks[14] = fighter.enemyStats.unbreakableAttacksRatio;
        baseTweaks[15] = fighter.enemyStats.reactionRatio;
        baseTweaks[16] = fighter.enemyStats.reactionIgnoreRestrictRatio;
        baseTweaks[17] = fighter.enemyStats.reactionBlockRatio;
        baseTweaks[18] = fighter.enemyStats.reactionAttackRatio;
        baseTweaks[19] = fighter.enemyStats.reactionAttack1;
        baseTweaks[20] = fighter.enemyStats.reactionAttack2;
        baseTweaks[21] = fighter.enemyStats.useAIForceRatio;
        baseTweaks[22] = fighter.enemyStats.restrictRatio;
        baseTweaks[23] = fighter.enemyStats.maxSameAttacksPerOneTime;
        baseTweaks[24] = fighter.enemyStats.maxAttacks1PerOneTime;
        baseTweaks[25] = fighter.enemyStats.maxAttacks2PerOneTime;
        baseTweaks[26] = fighter.enemyStats.maxBlockAttacksPerOneTime;
        baseTweaks[27] = fighter.enemyStats.maxReactionAttacksPerOneTime;
        baseTweaks[28] = fighter.enemyStats.missedHitsRatio;
        baseTweaks[29] = fighter.enemyStats.maxMissedHits;
        baseTweaks[30] = fighter.enemyStats.mhBlockRatio;
        baseTweaks[31] = fighter.enemyStats.mhAttackRatio;
        baseTweaks[32] = fighter.enemyStats.mhReactionRatio;
        baseTweaks[33] = fighter.enemyStats.mhUseAIForce;
        baseTweaks[34] = fighter.enemyStats.maxMissedHitsB;
        baseTweaks[35] = fighter.enemyStats.mhbAttackRatio;
        baseTweaks[36] = fighter.enemyStats.mhbReactionRatio;
        baseTweaks[37] = fighter.enemyStats.mhbUseAIForce;
        baseTweaks[38] = fighter.enemyStats.maxMissedHitsA;
    }

    public void SetRandomTweaksFromSource()
    {
        // Loads three spread widths per tweak, each a percent of the range: one for the base draw,
        // one for the limit and one for the actual value. A width of 10 on range 100 gives a
        // spread of plus or minus 5.
        randomBaseTweaks[0] = fighter.enemyStats.armour_random;
        randomBaseTweaks[1] = fighter.enemyStats.shieldArmour_random;
        randomBaseTweaks[2] = fighter.enemyStats.attackPower_random;
        randomBaseTweaks[3] = fighter.enemyStats.speed_random;
        randomBaseTweaks[4] = fighter.enemyStats.blockRatio_random;
        randomBaseTweaks[5] = fighter.enemyStats.blockFrequency_random;
        randomBaseTweaks[6] = fighter.enemyStats.stayOnBlockMin_random;
        randomBaseTweaks[7] = fighter.enemyStats.stayOnBlockMax_random;
        randomBaseTweaks[8] = fighter.enemyStats.attackRatio_random;
        randomBaseTweaks[9] = fighter.enemyStats.attackFrequency_random;
        randomBaseTweaks[10] = fighter.enemyStats.attacksIgnoreRestrictRatio_random;
        randomBaseTweaks[11] = fighter.enemyStats.attacks1Ratio_random;
        randomBaseTweaks[12] = fighter.enemyStats.attacks2Ratio_random;
        randomBaseTweaks[13] = fighter.enemyStats.attacksReservedRatio_random;
        randomBaseTweaks[14] = fighter.enemyStats.unbreakableAttacksRatio_random;
        randomBaseTweaks[15] = fighter.enemyStats.reactionRatio_random;
        randomBaseTweaks[16] = fighter.enemyStats.reactionIgnoreRestrictRatio_random;
        randomBaseTweaks[17] = fighter.enemyStats.reactionBlockRatio_random;
        randomBaseTweaks[18] = fighter.enemyStats.reactionAttackRatio_random;
        randomBaseTweaks[19] = fighter.enemyStats.reactionAttack1_random;
        randomBaseTweaks[20] = fighter.enemyStats.reactionAttack2_random;
        randomBaseTweaks[21] = fighter.enemyStats.useAIForceRatio_random;
        randomBaseTweaks[22] = fighter.enemyStats.restrictRatio_random;
        randomBaseTweaks[23] = fighter.enemyStats.maxSameAttacksPerOneTime_random;
        randomBaseTweaks[24] = fighter.enemyStats.maxAttacks1PerOneTime_random;
        randomBaseTweaks[25] = fighter.enemyStats.maxAttacks2PerOneTime_random;
        randomBaseTweaks[26] = fighter.enemyStats.maxBlockAttacksPerOneTime_random;
        randomBaseTweaks[27] = fighter.enemyStats.maxReactionAttacksPerOneTime_random;
        randomBaseTweaks[28] = fighter.enemyStats.missedHitsRatio_random;
        randomBaseTweaks[29] = fighter.enemyStats.maxMissedHits_random;
        randomBaseTweaks[30] = fighter.enemyStats.mhBlockRatio_random;
        randomBaseTweaks[31] = fighter.enemyStats.mhAttackRatio_random;
        randomBaseTweaks[32] = fighter.enemyStats.mhReactionRatio_random;
        randomBaseTweaks[33] = fighter.enemyStats.mhUseAIForce_random;
        randomBaseTweaks[34] = fighter.enemyStats.maxMissedHitsB_random;
        randomBaseTweaks[35] = fighter.enemyStats.mhbAttackRatio_random;
        randomBaseTweaks[36] = fighter.enemyStats.mhbReactionRatio_random;
        randomBaseTweaks[37] = fighter.enemyStats.mhbUseAIForce_random;
        randomBaseTweaks[38] = fighter.enemyStats.maxMissedHitsA_random;


        randomLimitTweaks[0] = fighter.enemyStats.armour_randomLimit;
        randomLimitTweaks[1] = fighter.enemyStats.shieldArmour_randomLimit;
        randomLimitTweaks[2] = fighter.enemyStats.attackPower_randomLimit;
        randomLimitTweaks[3] = fighter.enemyStats.speed_randomLimit;
        randomLimitTweaks[4] = fighter.enemyStats.blockRatio_randomLimit;
        randomLimitTweaks[5] = fighter.enemyStats.blockFrequency_randomLimit;
        randomLimitTweaks[6] = fighter.enemyStats.stayOnBlockMin_randomLimit;
        randomLimitTweaks[7] = fighter.enemyStats.stayOnBlockMax_randomLimit;
        randomLimitTweaks[8] = fighter.enemyStats.attackRatio_randomLimit;
        randomLimitTweaks[9] = fighter.enemyStats.attackFrequency_randomLimit;
        randomLimitTweaks[10] = fighter.enemyStats.attacksIgnoreRestrictRatio_randomLimit;
        randomLimitTweaks[11] = fighter.enemyStats.attacks1Ratio_randomLimit;
        randomLimitTweaks[12] = fighter.enemyStats.attacks2Ratio_randomLimit;
        randomLimitTweaks[13] = fighter.enemyStats.attacksReservedRatio_randomLimit;
        randomLimitTweaks[14] = fighter.enemyStats.unbreakableAttacksRatio_randomLimit;
        randomLimitTweaks[15] = fighter.enemyStats.reactionRatio_randomLimit;
        randomLimitTweaks[16] = fighter.enemyStats.reactionIgnoreRestrictRatio_randomLimit;
        randomLimitTweaks[17] = fighter.enemyStats.reactionBlockRatio_randomLimit;
        randomLimitTweaks[18] = fighter.enemyStats.reactionAttackRatio_randomLimit;
        randomLimitTweaks[19] = fighter.enemyStats.reactionAttack1_randomLimit;
        randomLimitTweaks[20] = fighter.enemyStats.reactionAttack2_randomLimit;
        randomLimitTweaks[21] = fighter.enemyStats.useAIForceRatio_randomLimit;
        randomLimitTweaks[22] = fighter.enemyStats.restrictRatio_randomLimit;
        randomLimitTweaks[23] = fighter.enemyStats.maxSameAttacksPerOneTime_randomLimit;
        randomLimitTweaks[24] = fighter.enemyStats.maxAttacks1PerOneTime_randomLimit;
        randomLimitTweaks[25] = fighter.enemyStats.maxAttacks2PerOneTime_randomLimit;
        randomLimitTweaks[26] = fighter.enemyStats.maxBlockAttacksPerOneTime_randomLimit;
        randomLimitTweaks[27] = fighter.enemyStats.maxReactionAttacksPerOneTime_randomLimit;
        randomLimitTweaks[28] = fighter.enemyStats.missedHitsRatio_randomLimit;
        randomLimitTweaks[29] = fighter.enemyStats.maxMissedHits_randomLimit;
        randomLimitTweaks[30] = fighter.enemyStats.mhBlockRatio_randomLimit;
        randomLimitTweaks[31] = fighter.enemyStats.mhAttackRatio_randomLimit;
        randomLimitTweaks[32] = fighter.enemyStats.mhReactionRatio_randomLimit;
        randomLimitTweaks[33] = fighter.enemyStats.mhUseAIForce_randomLimit;
        randomLimitTweaks[34] = fighter.enemyStats.maxMissedHitsB_randomLimit;
        randomLimitTweaks[35] = fighter.enemyStats.mhbAttackRatio_randomLimit;
        randomLimitTweaks[36] = fighter.enemyStats.mhbReactionRatio_randomLimit;
        randomLimitTweaks[37] = fighter.enemyStats.mhbUseAIForce_randomLimit;
        randomLimitTweaks[38] = fighter.enemyStats.maxMissedHitsA_randomLimit;


        randomActualTweaks[0] = fighter.enemyStats.armour_randomActual;
        randomActualTweaks[1] = fighter.enemyStats.shieldArmour_randomActual;
        randomActualTweaks[2] = fighter.enemyStats.attackPower_randomActual;
        randomActualTweaks[3] = fighter.enemyStats.speed_randomActual;
        randomActualTweaks[4] = fighter.enemyStats.blockRatio_randomActual;
        randomActualTweaks[5] = fighter.enemyStats.blockFrequency_randomActual;
        randomActualTweaks[6] = fighter.enemyStats.stayOnBlockMin_randomActual;
        randomActualTweaks[7] = fighter.enemyStats.stayOnBlockMax_randomActual;
        randomActualTweaks[8] = fighter.enemyStats.attackRatio_randomActual;
        randomActualTweaks[9] = fighter.enemyStats.attackFrequency_randomActual;
        randomActualTweaks[10] = fighter.enemyStats.attacksIgnoreRestrictRatio_randomActual;
        randomActualTweaks[11] = fighter.enemyStats.attacks1Ratio_randomActual;
        randomActualTweaks[12] = fighter.enemyStats.attacks2Ratio_randomActual;
        randomActualTweaks[13] = fighter.enemyStats.attacksReservedRatio_randomActual;
        randomActualTweaks[14] = fighter.enemyStats.unbreakableAttacksRatio_randomActual;
        randomActualTweaks[15] = fighter.enemyStats.reactionRatio_randomActual;
        randomActualTweaks[16] = fighter.enemyStats.reactionIgnoreRestrictRatio_randomActual;
        randomActualTweaks[17] = fighter.enemyStats.reactionBlockRatio_randomActual;
        randomActualTweaks[18] = fighter.enemyStats.reactionAttackRatio_randomActual;
        randomActualTweaks[19] = fighter.enemyStats.reactionAttack1_randomActual;
        randomActualTweaks[20] = fighter.enemyStats.reactionAttack2_randomActual;
        randomActualTweaks[21] = fighter.enemyStats.useAIForceRatio_randomActual;
        randomActualTweaks[22] = fighter.enemyStats.restrictRatio_randomActual;
        randomActualTweaks[23] = fighter.enemyStats.maxSameAttacksPerOneTime_randomActual;
        randomActualTweaks[24] = fighter.enemyStats.maxAttacks1PerOneTime_randomActual;
        randomActualTweaks[25] = fighter.enemyStats.maxAttacks2PerOneTime_randomActual;
        randomActualTweaks[26] = fighter.enemyStats.maxBlockAttacksPerOneTime_randomActual;
        randomActualTweaks[27] = fighter.enemyStats.maxReactionAttacksPerOneTime_randomActual;
        randomActualTweaks[28] = fighter.enemyStats.missedHitsRatio_randomActual;
        randomActualTweaks[29] = fighter.enemyStats.maxMissedHits_randomActual;
        randomActualTweaks[30] = fighter.enemyStats.mhBlockRatio_randomActual;
        randomActualTweaks[31] = fighter.enemyStats.mhAttackRatio_randomActual;
        randomActualTweaks[32] = fighter.enemyStats.mhReactionRatio_randomActual;
        randomActualTweaks[33] = fighter.enemyStats.mhUseAIForce_randomActual;
        randomActualTweaks[34] = fighter.enemyStats.maxMissedHitsB_randomActual;
        randomActualTweaks[35] = fighter.enemyStats.mhbAttackRatio_randomActual;
        randomActualTweaks[36] = fighter.enemyStats.mhbReactionRatio_randomActual;
        randomActualTweaks[37] = fighter.enemyStats.mhbUseAIForce_randomActual;
        randomActualTweaks[38] = fighter.enemyStats.maxMissedHitsA_randomActual;
    }

    public void SetRulesKFromSource()
    {
        // Gain on the rule correction per tweak; 0 leaves that tweak's limit at the plain base
        // draw after the start delay.
        rules_k[0] = fighter.enemyStats.armour_rules_k;
        rules_k[1] = fighter.enemyStats.shieldArmour_rules_k;
        rules_k[2] = fighter.enemyStats.attackPower_rules_k;
        rules_k[3] = fighter.enemyStats.speed_rules_k;
        rules_k[4] = fighter.enemyStats.blockRatio_rules_k;
        rules_k[5] = fighter.enemyStats.blockFrequency_rules_k;
        rules_k[6] = fighter.enemyStats.stayOnBlockMin_rules_k;
        rules_k[7] = fighter.enemyStats.stayOnBlockMax_rules_k;
        rules_k[8] = fighter.enemyStats.attackRatio_rules_k;
        rules_k[9] = fighter.enemyStats.attackFrequency_rules_k;
        rules_k[10] = fighter.enemyStats.attacksIgnoreRestrictRatio_rules_k;
        rules_k[11] = fighter.enemyStats.attacks1Ratio_rules_k;
        rules_k[12] = fighter.enemyStats.attacks2Ratio_rules_k;
        rules_k[13] = fighter.enemyStats.attacksReservedRatio_rules_k;
        rules_k[14] = fighter.enemyStats.unbreakableAttacksRatio_rules_k;
        rules_k[15] = fighter.enemyStats.reactionRatio_rules_k;
        rules_k[16] = fighter.enemyStats.reactionIgnoreRestrictRatio_rules_k;
        rules_k[17] = fighter.enemyStats.reactionBlockRatio_rules_k;
        rules_k[18] = fighter.enemyStats.reactionAttackRatio_rules_k;
        rules_k[19] = fighter.enemyStats.reactionAttack1_rules_k;
        rules_k[20] = fighter.enemyStats.reactionAttack2_rules_k;
        rules_k[21] = fighter.enemyStats.useAIForceRatio_rules_k;
        rules_k[22] = fighter.enemyStats.restrictRatio_rules_k;
        rules_k[23] = fighter.enemyStats.maxSameAttacksPerOneTime_rules_k;
        rules_k[24] = fighter.enemyStats.maxAttacks1PerOneTime_rules_k;
        rules_k[25] = fighter.enemyStats.maxAttacks2PerOneTime_rules_k;
        rules_k[26] = fighter.enemyStats.maxBlockAttacksPerOneTime_rules_k;
        rules_k[27] = fighter.enemyStats.maxReactionAttacksPerOneTime_rules_k;
        rules_k[28] = fighter.enemyStats.missedHitsRatio_rules_k;
        rules_k[29] = fighter.enemyStats.maxMissedHits_rules_k;
        rules_k[30] = fighter.enemyStats.mhBlockRatio_rules_k;
        rules_k[31] = fighter.enemyStats.mhAttackRatio_rules_k;
        rules_k[32] = fighter.enemyStats.mhReactionRatio_rules_k;
        rules_k[33] = fighter.enemyStats.mhUseAIForce_rules_k;
        rules_k[34] = fighter.enemyStats.maxMissedHitsB_rules_k;
        rules_k[35] = fighter.enemyStats.mhbAttackRatio_rules_k;
        rules_k[36] = fighter.enemyStats.mhbReactionRatio_rules_k;
        rules_k[37] = fighter.enemyStats.mhbUseAIForce_rules_k;
        rules_k[38] = fighter.enemyStats.maxMissedHitsA_rules_k;
    }

    public void SetAbsFromSource()
    {
        // Chooses per tweak between adding and scaling in BFCorrect and RTCorrectTweakLimits.
        abs[0] = fighter.enemyStats.armour_abs;
        abs[1] = fighter.enemyStats.shieldArmour_abs;
        abs[2] = fighter.enemyStats.attackPower_abs;
        abs[3] = fighter.enemyStats.speed_abs;
        abs[4] = fighter.enemyStats.blockRatio_abs;
        abs[5] = fighter.enemyStats.blockFrequency_abs;
        abs[6] = fighter.enemyStats.stayOnBlockMin_abs;
        abs[7] = fighter.enemyStats.stayOnBlockMax_abs;
        abs[8] = fighter.enemyStats.attackRatio_abs;
        abs[9] = fighter.enemyStats.attackFrequency_abs;
        abs[10] = fighter.enemyStats.attacksIgnoreRestrictRatio_abs;
        abs[11] = fighter.enemyStats.attacks1Ratio_abs;
        abs[12] = fighter.enemyStats.attacks2Ratio_abs;
        abs[13] = fighter.enemyStats.attacksReservedRatio_abs;
        abs[14] = fighter.enemyStats.unbreakableAttacksRatio_abs;
        abs[15] = fighter.enemyStats.reactionRatio_abs;
        abs[16] = fighter.enemyStats.reactionIgnoreRestrictRatio_abs;
        abs[17] = fighter.enemyStats.reactionBlockRatio_abs;
        abs[18] = fighter.enemyStats.reactionAttackRatio_abs;
        abs[19] = fighter.enemyStats.reactionAttack1_abs;
        abs[20] = fighter.enemyStats.reactionAttack2_abs;
        abs[21] = fighter.enemyStats.useAIForceRatio_abs;
        abs[22] = fighter.enemyStats.restrictRatio_abs;
        abs[23] = fighter.enemyStats.maxSameAttacksPerOneTime_abs;
        abs[24] = fighter.enemyStats.maxAttacks1PerOneTime_abs;
        abs[25] = fighter.enemyStats.maxAttacks2PerOneTime_abs;
        abs[26] = fighter.enemyStats.maxBlockAttacksPerOneTime_abs;
        abs[27] = fighter.enemyStats.maxReactionAttacksPerOneTime_abs;
        abs[28] = fighter.enemyStats.missedHitsRatio_abs;
        abs[29] = fighter.enemyStats.maxMissedHits_abs;
        abs[30] = fighter.enemyStats.mhBlockRatio_abs;
        abs[31] = fighter.enemyStats.mhAttackRatio_abs;
        abs[32] = fighter.enemyStats.mhReactionRatio_abs;
        abs[33] = fighter.enemyStats.mhUseAIForce_abs;
        abs[34] = fighter.enemyStats.maxMissedHitsB_abs;
        abs[35] = fighter.enemyStats.mhbAttackRatio_abs;
        abs[36] = fighter.enemyStats.mhbReactionRatio_abs;
        abs[37] = fighter.enemyStats.mhbUseAIForce_abs;
        abs[38] = fighter.enemyStats.maxMissedHitsA_abs;
    }

    public void SetOffsetFromSource()
    {
        // Switches per tweak whether the base draw adds sourceOffset and localOffset.
        offset[0] = fighter.enemyStats.armour_offset;
        offset[1] = fighter.enemyStats.shieldArmour_offset;
        offset[2] = fighter.enemyStats.attackPower_offset;
        offset[3] = fighter.enemyStats.speed_offset;
        offset[4] = fighter.enemyStats.blockRatio_offset;
        offset[5] = fighter.enemyStats.blockFrequency_offset;
        offset[6] = fighter.enemyStats.stayOnBlockMin_offset;
        offset[7] = fighter.enemyStats.stayOnBlockMax_offset;
        offset[8] = fighter.enemyStats.attackRatio_offset;
        offset[9] = fighter.enemyStats.attackFrequency_offset;
        offset[10] = fighter.enemyStats.attacksIgnoreRestrictRatio_offset;
        offset[11] = fighter.enemyStats.attacks1Ratio_offset;
        offset[12] = fighter.enemyStats.attacks2Ratio_offset;
        offset[13] = fighter.enemyStats.attacksReservedRatio_offset;
        offset[14] = fighter.enemyStats.unbreakableAttacksRatio_offset;
        offset[15] = fighter.enemyStats.reactionRatio_offset;
        offset[16] = fighter.enemyStats.reactionIgnoreRestrictRatio_offset;
        offset[17] = fighter.enemyStats.reactionBlockRatio_offset;
        offset[18] = fighter.enemyStats.reactionAttackRatio_offset;
        offset[19] = fighter.enemyStats.reactionAttack1_offset;
        offset[20] = fighter.enemyStats.reactionAttack2_offset;
        offset[21] = fighter.enemyStats.useAIForceRatio_offset;
        offset[22] = fighter.enemyStats.restrictRatio_offset;
        offset[23] = fighter.enemyStats.maxSameAttacksPerOneTime_offset;
        offset[24] = fighter.enemyStats.maxAttacks1PerOneTime_offset;
        offset[25] = fighter.enemyStats.maxAttacks2PerOneTime_offset;
        offset[26] = fighter.enemyStats.maxBlockAttacksPerOneTime_offset;
        offset[27] = fighter.enemyStats.maxReactionAttacksPerOneTime_offset;
        offset[28] = fighter.enemyStats.missedHitsRatio_offset;
        offset[29] = fighter.enemyStats.maxMissedHits_offset;
        offset[30] = fighter.enemyStats.mhBlockRatio_offset;
        offset[31] = fighter.enemyStats.mhAttackRatio_offset;
        offset[32] = fighter.enemyStats.mhReactionRatio_offset;
        offset[33] = fighter.enemyStats.mhUseAIForce_offset;
        offset[34] = fighter.enemyStats.maxMissedHitsB_offset;
        offset[35] = fighter.enemyStats.mhbAttackRatio_offset;
        offset[36] = fighter.enemyStats.mhbReactionRatio_offset;
        offset[37] = fighter.enemyStats.mhbUseAIForce_offset;
        offset[38] = fighter.enemyStats.maxMissedHitsA_offset;
    }

    public void SetMaxLimitsFromSource()
    {
        // Upper cap for ClampLimit in percent of range; the cap in effect is the smaller of this
        // and GetMaxPercentCorrection.
        maxLimit[0] = fighter.enemyStats.armour_maxLimit;
        maxLimit[1] = fighter.enemyStats.shieldArmour_maxLimit;
        maxLimit[2] = fighter.enemyStats.attackPower_maxLimit;
        maxLimit[3] = fighter.enemyStats.speed_maxLimit;
        maxLimit[4] = fighter.enemyStats.blockRatio_maxLimit;
        maxLimit[5] = fighter.enemyStats.blockFrequency_maxLimit;
        maxLimit[6] = fighter.enemyStats.stayOnBlockMin_maxLimit;
        maxLimit[7] = fighter.enemyStats.stayOnBlockMax_maxLimit;
        maxLimit[8] = fighter.enemyStats.attackRatio_maxLimit;
        maxLimit[9] = fighter.enemyStats.attackFrequency_maxLimit;
        maxLimit[10] = fighter.enemyStats.attacksIgnoreRestrictRatio_maxLimit;
        maxLimit[11] = fighter.enemyStats.attacks1Ratio_maxLimit;
        maxLimit[12] = fighter.enemyStats.attacks2Ratio_maxLimit;
        maxLimit[13] = fighter.enemyStats.attacksReservedRatio_maxLimit;
        maxLimit[14] = fighter.enemyStats.unbreakableAttacksRatio_maxLimit;
        maxLimit[15] = fighter.enemyStats.reactionRatio_maxLimit;
        maxLimit[16] = fighter.enemyStats.reactionIgnoreRestrictRatio_maxLimit;
        maxLimit[17] = fighter.enemyStats.reactionBlockRatio_maxLimit;
        maxLimit[18] = fighter.enemyStats.reactionAttackRatio_maxLimit;
        maxLimit[19] = fighter.enemyStats.reactionAttack1_maxLimit;
        maxLimit[20] = fighter.enemyStats.reactionAttack2_maxLimit;
        maxLimit[21] = fighter.enemyStats.useAIForceRatio_maxLimit;
        maxLimit[22] = fighter.enemyStats.restrictRatio_maxLimit;
        maxLimit[23] = fighter.enemyStats.maxSameAttacksPerOneTime_maxLimit;
        maxLimit[24] = fighter.enemyStats.maxAttacks1PerOneTime_maxLimit;
        maxLimit[25] = fighter.enemyStats.maxAttacks2PerOneTime_maxLimit;
        maxLimit[26] = fighter.enemyStats.maxBlockAttacksPerOneTime_maxLimit;
        maxLimit[27] = fighter.enemyStats.maxReactionAttacksPerOneTime_maxLimit;
        maxLimit[28] = fighter.enemyStats.missedHitsRatio_maxLimit;
        maxLimit[29] = fighter.enemyStats.maxMissedHits_maxLimit;
        maxLimit[30] = fighter.enemyStats.mhBlockRatio_maxLimit;
        maxLimit[31] = fighter.enemyStats.mhAttackRatio_maxLimit;
        maxLimit[32] = fighter.enemyStats.mhReactionRatio_maxLimit;
        maxLimit[33] = fighter.enemyStats.mhUseAIForce_maxLimit;
        maxLimit[34] = fighter.enemyStats.maxMissedHitsB_maxLimit;
        maxLimit[35] = fighter.enemyStats.mhbAttackRatio_maxLimit;
        maxLimit[36] = fighter.enemyStats.mhbReactionRatio_maxLimit;
        maxLimit[37] = fighter.enemyStats.mhbUseAIForce_maxLimit;
        maxLimit[38] = fighter.enemyStats.maxMissedHitsA_maxLimit;
    }

    public void SetMinLimitsFromSource()
    {
        // Lower cap for ClampLimit in percent of range; its sign is ignored because ClampLimit
        // takes the absolute value.
        minLimit[0] = fighter.enemyStats.armour_minLimit;
        minLimit[1] = fighter.enemyStats.shieldArmour_minLimit;
        minLimit[2] = fighter.enemyStats.attackPower_minLimit;
        minLimit[3] = fighter.enemyStats.speed_minLimit;
        minLimit[4] = fighter.enemyStats.blockRatio_minLimit;
        minLimit[5] = fighter.enemyStats.blockFrequency_minLimit;
        minLimit[6] = fighter.enemyStats.stayOnBlockMin_minLimit;
        minLimit[7] = fighter.enemyStats.stayOnBlockMax_minLimit;
        minLimit[8] = fighter.enemyStats.attackRatio_minLimit;
        minLimit[9] = fighter.enemyStats.attackFrequency_minLimit;
        minLimit[10] = fighter.enemyStats.attacksIgnoreRestrictRatio_minLimit;
        minLimit[11] = fighter.enemyStats.attacks1Ratio_minLimit;
        minLimit[12] = fighter.enemyStats.attacks2Ratio_minLimit;
        minLimit[13] = fighter.enemyStats.attacksReservedRatio_minLimit;
        minLimit[14] = fighter.enemyStats.unbreakableAttacksRatio_minLimit;
        minLimit[15] = fighter.enemyStats.reactionRatio_minLimit;
        minLimit[16] = fighter.enemyStats.reactionIgnoreRestrictRatio_minLimit;
        minLimit[17] = fighter.enemyStats.reactionBlockRatio_minLimit;
        minLimit[18] = fighter.enemyStats.reactionAttackRatio_minLimit;
        minLimit[19] = fighter.enemyStats.reactionAttack1_minLimit;
        minLimit[20] = fighter.enemyStats.reactionAttack2_minLimit;
        minLimit[21] = fighter.enemyStats.useAIForceRatio_minLimit;
        minLimit[22] = fighter.enemyStats.restrictRatio_minLimit;
        minLimit[23] = fighter.enemyStats.maxSameAttacksPerOneTime_minLimit;
        minLimit[24] = fighter.enemyStats.maxAttacks1PerOneTime_minLimit;
        minLimit[25] = fighter.enemyStats.maxAttacks2PerOneTime_minLimit;
        minLimit[26] = fighter.enemyStats.maxBlockAttacksPerOneTime_minLimit;
        minLimit[27] = fighter.enemyStats.maxReactionAttacksPerOneTime_minLimit;
        minLimit[28] = fighter.enemyStats.missedHitsRatio_minLimit;
        minLimit[29] = fighter.enemyStats.maxMissedHits_minLimit;
        minLimit[30] = fighter.enemyStats.mhBlockRatio_minLimit;
        minLimit[31] = fighter.enemyStats.mhAttackRatio_minLimit;
        minLimit[32] = fighter.enemyStats.mhReactionRatio_minLimit;
        minLimit[33] = fighter.enemyStats.mhUseAIForce_minLimit;
        minLimit[34] = fighter.enemyStats.maxMissedHitsB_minLimit;
        minLimit[35] = fighter.enemyStats.mhbAttackRatio_minLimit;
        minLimit[36] = fighter.enemyStats.mhbReactionRatio_minLimit;
        minLimit[37] = fighter.enemyStats.mhbUseAIForce_minLimit;
        minLimit[38] = fighter.enemyStats.maxMissedHitsA_minLimit;
    }

    public void SetLocalOffsetFromSource()
    {
        // Per-tweak percent added to enemyStats.sourceOffset in the base draw when offset is set.
        localOffset[0] = fighter.enemyStats.armour_localOffset;
        localOffset[1] = fighter.enemyStats.shieldArmour_localOffset;
        localOffset[2] = fighter.enemyStats.attackPower_localOffset;
        localOffset[3] = fighter.enemyStats.speed_localOffset;
        localOffset[4] = fighter.enemyStats.blockRatio_localOffset;
        localOffset[5] = fighter.enemyStats.blockFrequency_localOffset;
        localOffset[6] = fighter.enemyStats.stayOnBlockMin_localOffset;
        localOffset[7] = fighter.enemyStats.stayOnBlockMax_localOffset;
        localOffset[8] = fighter.enemyStats.attackRatio_localOffset;
        localOffset[9] = fighter.enemyStats.attackFrequency_localOffset;
        localOffset[10] = fighter.enemyStats.attacksIgnoreRestrictRatio_localOffset;
        localOffset[11] = fighter.enemyStats.attacks1Ratio_localOffset;
        localOffset[12] = fighter.enemyStats.attacks2Ratio_localOffset;
        localOffset[13] = fighter.enemyStats.attacksReservedRatio_localOffset;
        localOffset[14] = fighter.enemyStats.unbreakableAttacksRatio_localOffset;
        localOffset[15] = fighter.enemyStats.reactionRatio_localOffset;
        localOffset[16] = fighter.enemyStats.reactionIgnoreRestrictRatio_localOffset;
        localOffset[17] = fighter.enemyStats.reactionBlockRatio_localOffset;
        localOffset[18] = fighter.enemyStats.reactionAttackRatio_localOffset;
        localOffset[19] = fighter.enemyStats.reactionAttack1_localOffset;
        localOffset[20] = fighter.enemyStats.reactionAttack2_localOffset;
        localOffset[21] = fighter.enemyStats.useAIForceRatio_localOffset;
        localOffset[22] = fighter.enemyStats.restrictRatio_localOffset;
        localOffset[23] = fighter.enemyStats.maxSameAttacksPerOneTime_localOffset;
        localOffset[24] = fighter.enemyStats.maxAttacks1PerOneTime_localOffset;
        localOffset[25] = fighter.enemyStats.maxAttacks2PerOneTime_localOffset;
        localOffset[26] = fighter.enemyStats.maxBlockAttacksPerOneTime_localOffset;
        localOffset[27] = fighter.enemyStats.maxReactionAttacksPerOneTime_localOffset;
        localOffset[28] = fighter.enemyStats.missedHitsRatio_localOffset;
        localOffset[29] = fighter.enemyStats.maxMissedHits_localOffset;
        localOffset[30] = fighter.enemyStats.mhBlockRatio_localOffset;
        localOffset[31] = fighter.enemyStats.mhAttackRatio_localOffset;
        localOffset[32] = fighter.enemyStats.mhReactionRatio_localOffset;
        localOffset[33] = fighter.enemyStats.mhUseAIForce_localOffset;
        localOffset[34] = fighter.enemyStats.maxMissedHitsB_localOffset;
        localOffset[35] = fighter.enemyStats.mhbAttackRatio_localOffset;
        localOffset[36] = fighter.enemyStats.mhbReactionRatio_localOffset;
        localOffset[37] = fighter.enemyStats.mhbUseAIForce_localOffset;
        localOffset[38] = fighter.enemyStats.maxMissedHitsA_localOffset;
    }

    public void SetRule7LocalOffset()
    {
        // Per-tweak percent added to the base draw while rule7 is on for that tweak.
        rule7_localOffset[0] = fighter.enemyStats.armour_rule7_localOffset;
        rule7_localOffset[1] = fighter.enemyStats.shieldArmour_rule7_localOffset;
        rule7_localOffset[2] = fighter.enemyStats.attackPower_rule7_localOffset;
        rule7_localOffset[3] = fighter.enemyStats.speed_rule7_localOffset;
        rule7_localOffset[4] = fighter.enemyStats.blockRatio_rule7_localOffset;
        rule7_localOffset[5] = fighter.enemyStats.blockFrequency_rule7_localOffset;
        rule7_localOffset[6] = fighter.enemyStats.stayOnBlockMin_rule7_localOffset;
        rule7_localOffset[7] = fighter.enemyStats.stayOnBlockMax_rule7_localOffset;
        rule7_localOffset[8] = fighter.enemyStats.attackRatio_rule7_localOffset;
        rule7_localOffset[9] = fighter.enemyStats.attackFrequency_rule7_localOffset;
        rule7_localOffset[10] = fighter.enemyStats.attacksIgnoreRestrictRatio_rule7_localOffset;
        rule7_localOffset[11] = fighter.enemyStats.attacks1Ratio_rule7_localOffset;
        rule7_localOffset[12] = fighter.enemyStats.attacks2Ratio_rule7_localOffset;
        rule7_localOffset[13] = fighter.enemyStats.attacksReservedRatio_rule7_localOffset;
        rule7_localOffset[14] = fighter.enemyStats.unbreakableAttacksRatio_rule7_localOffset;
        rule7_localOffset[15] = fighter.enemyStats.reactionRatio_rule7_localOffset;
        rule7_localOffset[16] = fighter.enemyStats.reactionIgnoreRestrictRatio_rule7_localOffset;
        rule7_localOffset[17] = fighter.enemyStats.reactionBlockRatio_rule7_localOffset;
        rule7_localOffset[18] = fighter.enemyStats.reactionAttackRatio_rule7_localOffset;
        rule7_localOffset[19] = fighter.enemyStats.reactionAttack1_rule7_localOffset;
        rule7_localOffset[20] = fighter.enemyStats.reactionAttack2_rule7_localOffset;
        rule7_localOffset[21] = fighter.enemyStats.useAIForceRatio_rule7_localOffset;
        rule7_localOffset[22] = fighter.enemyStats.restrictRatio_rule7_localOffset;
        rule7_localOffset[23] = fighter.enemyStats.maxSameAttacksPerOneTime_rule7_localOffset;
        rule7_localOffset[24] = fighter.enemyStats.maxAttacks1PerOneTime_rule7_localOffset;
        rule7_localOffset[25] = fighter.enemyStats.maxAttacks2PerOneTime_rule7_localOffset;
        rule7_localOffset[26] = fighter.enemyStats.maxBlockAttacksPerOneTime_rule7_localOffset;
        rule7_localOffset[27] = fighter.enemyStats.maxReactionAttacksPerOneTime_rule7_localOffset;
        rule7_localOffset[28] = fighter.enemyStats.missedHitsRatio_rule7_localOffset;
        rule7_localOffset[29] = fighter.enemyStats.maxMissedHits_rule7_localOffset;
        rule7_localOffset[30] = fighter.enemyStats.mhBlockRatio_rule7_localOffset;
        rule7_localOffset[31] = fighter.enemyStats.mhAttackRatio_rule7_localOffset;
        rule7_localOffset[32] = fighter.enemyStats.mhReactionRatio_rule7_localOffset;
        rule7_localOffset[33] = fighter.enemyStats.mhUseAIForce_rule7_localOffset;
        rule7_localOffset[34] = fighter.enemyStats.maxMissedHitsB_rule7_localOffset;
        rule7_localOffset[35] = fighter.enemyStats.mhbAttackRatio_rule7_localOffset;
        rule7_localOffset[36] = fighter.enemyStats.mhbReactionRatio_rule7_localOffset;
        rule7_localOffset[37] = fighter.enemyStats.mhbUseAIForce_rule7_localOffset;
        rule7_localOffset[38] = fighter.enemyStats.maxMissedHitsA_rule7_localOffset;
    }
    //Sources from enemyStats end

    //Ability attacks
    private bool PlaySet(AnimTypes type)
    {
        // A2 starts a random available ability and prefers those bound to more than one button;
        // with none available it falls back to A1. Other types go straight to the fighter with the
        // current ignore-restrict flag.
        if (type == AnimTypes.A2)
        {
            List<Ability> abilityList = GetAvailableAbilities();
            List<Ability> abilityMoreThanOneButtonList = abilityList.FindAll(a => a.abilityButtons.Count > 1);
            if (abilityMoreThanOneButtonList.Count > 0)
            {
                abilityList = abilityMoreThanOneButtonList;
            }

            if (abilityList.Count > 0)
            {
                Ability ability = abilityList[UnityEngine.Random.Range(0, abilityList.Count)];
                AnimationSet set = ability.RandomIdleSet;
                // The ability set is played with false as the second argument, not with
                // isAttackIgnoreRestrict.
                bool res = fighter.PlaySet(set, false);

                //check if need to count last usage time
                if (fighter.GetCurrentSet() == set)
                {
                    // The cooldown starts only when the fighter is now on the chosen set, and
                    // every button of the ability gets the same start time.
                    foreach (AbilityButton btn in ability.abilityButtons)
                    {
                        m_abilityButtonsLastUsageTime[btn] = Time.time;
                    }
                }

                return res;
            }

            // The fallback A1 passes isAttackIgnoreRestrict, unlike the ability set above.
            return fighter.PlaySet(AnimTypes.A1, isAttackIgnoreRestrict);
        }
        else
            return fighter.PlaySet(type, isAttackIgnoreRestrict);
    }

    private List<Ability> GetAvailableAbilities()
    {
        // Lists abilities not on cooldown. Challenge mode scales each cooldown by 0.7, so a 10
        // second cooldown becomes 7 and a button used 5 seconds ago still excludes its ability.
        // Abilities must be set, since a null list throws in the foreach.
        List<Ability> res = new List<Ability>();
        float k = 1f;
        if (GameplayController.runtime.CurrentGameMode == GameplayController.GameMode.Challenge)
        {
            k = 0.7f;
        }

        foreach (Ability ability in this.Abilities)
        {
            //External ability
            if (ability.abilityButtons.Count == 1 && ability.abilityButtons[0] == AbilityButton.A1)
                continue;

            // Only X, Y and Z have cooldowns here, and one of them still cooling down excludes the
            // whole ability.
            bool cooldown = false;
            foreach (AbilityButton abilityButton in ability.abilityButtons)
            {
                if (abilityButton == AbilityButton.X ||
                    abilityButton == AbilityButton.Y ||
                    abilityButton == AbilityButton.Z)
                {
                    if (m_abilityButtonsLastUsageTime.ContainsKey(abilityButton) &&
                        Time.time - m_abilityButtonsLastUsageTime[abilityButton] < AbilityButtonsController.AbilityButtonsCooldowns[abilityButton] * k)
                    {
                        cooldown = true;
                    }
                }
            }

            if (!cooldown)
                res.Add(ability);
        }

        return res;
    }
    //Ability attacks end

    //Additional for MatchHistory tweaks
    public void AddDamaged()
    {
        // Counts a hit taken and raises at most one pending missed-hit action per call. A
        // threshold of 31 never fires; others are rounded, so 2.6 fires on the third hit.
        curMissedHits++;
        // A hit taken in AttackBlock counts toward both the block and the attack counters.
        if (fighter.State == CharState.AttackBlock || fighter.State == CharState.Block)
            curMissedHitsB++;
        if (fighter.State == CharState.AttackBlock || fighter.State == CharState.Attack)
            curMissedHitsA++;

        // The attack-state threshold is checked first and raises a reaction, then the block-state
        // one, then the total; only the counter whose threshold fired is reset.
        if (actualTweaks[(int)Tweaks.MaxMissedHitsA] != 31 && curMissedHitsA >= Mathf.RoundToInt(actualTweaks[(int)Tweaks.MaxMissedHitsA]))
        {
            curMissedHitsA = 0;
            isMHReaction = true;
        }
        else
            if (actualTweaks[(int)Tweaks.MaxMissedHitsB] != 31 && curMissedHitsB >= Mathf.RoundToInt(actualTweaks[(int)Tweaks.MaxMissedHitsB]))
        {
            curMissedHitsB = 0;
            // MHBAttackRatio and MHBReactionRatio split attack and reaction by weight. Weights 3 and 1 give attack
            // 75% of the time.
            if (UnityEngine.Random.Range(0f, 1f) < (actualTweaks[(int)Tweaks.MHBAttackRatio] / (actualTweaks[(int)Tweaks.MHBAttackRatio] + actualTweaks[(int)Tweaks.MHBReactionRatio])))
            {
                isMHAttack = true;
                // Force is rolled only together with an attack.
                if (UnityEngine.Random.Range(0, 100) < actualTweaks[(int)Tweaks.MHBUseAIForce])
                    isMHForce = true;
            }
            else
                isMHReaction = true;
        }
        else
            if (actualTweaks[(int)Tweaks.MaxMissedHits] != 31 && curMissedHits >= Mathf.RoundToInt(actualTweaks[(int)Tweaks.MaxMissedHits]))
        {
            curMissedHits = 0;
            // One draw splits three ways by weight: attack 2, block 1 and reaction 1 give attack
            // below 0.5, block below 0.75 and reaction above that.
            float r = UnityEngine.Random.Range(0f, 1f);
            if (r < (actualTweaks[(int)Tweaks.MHAttackRatio] / (actualTweaks[(int)Tweaks.MHAttackRatio] + actualTweaks[(int)Tweaks.MHBlockRatio] + actualTweaks[(int)Tweaks.MHReactionRatio])))
            {
                isMHAttack = true;
                if (UnityEngine.Random.Range(0, 100) < actualTweaks[(int)Tweaks.MHUseAIForce])
                    isMHForce = true;
            }
            else
                if (r < ((actualTweaks[(int)Tweaks.MHAttackRatio] + actualTweaks[(int)Tweaks.MHBlockRatio]) / (actualTweaks[(int)Tweaks.MHAttackRatio] + actualTweaks[(int)Tweaks.MHBlockRatio] + actualTweaks[(int)Tweaks.MHReactionRatio])))
                isMHBlock = true;
            else
                isMHReaction = true;
        }
    }

    public void DoMHAction()
    {
        // Runs one pending action per call, reaction first, then attack, then block; the others
        // stay pending for later calls.
        if (isMHReaction)
            DoMHReaction();
        else if (isMHAttack)
            DoMHAttack();
        else if (isMHBlock)
            DoMHBlock();
    }

    public void DoMHAttack()
    {
        // Under isManual nothing runs and the flag stays set. ChooseAttack(false) skips
        // AttackRatio and the run caps.
        if (isMHAttack && !isManual)
        {
            // MissedHitsRatio decides whether the pending action happens. The flag clears either way.
            if (UnityEngine.Random.Range(0, 100) < actualTweaks[(int)Tweaks.MissedHitsRatio])
            {
                isAttackIgnoreRestrict = true;
                ChooseAttack(false);
                // Set after ChooseAttack returns, whether or not it started an attack.
                fighter.isAIForced = isMHForce;
            }
            isMHAttack = false;
        }
    }

    public void DoMHBlock()
    {
        // Block(true) skips its BlockRatio roll here because isMHBlock is still set during the
        // call.
        if (isMHBlock && !isManual)
        {
            if (UnityEngine.Random.Range(0, 100) < actualTweaks[(int)Tweaks.MissedHitsRatio])
                Block(true);
            isMHBlock = false;
        }
    }

    public void DoMHReaction()
    {
        // Uses a container that allows every response, and sets reactionFromMH only for the call,
        // so the ReactionRatio roll and the reaction cap are skipped; StartReaction's own guards,
        // including isRTAI_active, still apply.
        if (isMHReaction && !isManual)
        {
            if (UnityEngine.Random.Range(0, 100) < actualTweaks[(int)Tweaks.MissedHitsRatio])
            {
                isAttackIgnoreRestrict = true;
                reactionFromMH = true;
                StartReaction(CreateFakeEventContainer(), 0);
                reactionFromMH = false;
            }
            isMHReaction = false;
        }
    }

    private AnimationEventsContainer CreateFakeEventContainer()
    {
        // Builds one action with block, both attacks and both forces allowed, to be read as action
        // 0 by StartReaction.
        AnimationEventsContainer cont = new AnimationEventsContainer();
        Actions actionFake = new Actions();

        cont.actions = new Actions[1];
        cont.actions[0] = actionFake;

        actionFake.actionType = EventType.AIActions;
        actionFake.useA1 = true;
        actionFake.useA2 = true;
        actionFake.useBlock = true;
        actionFake.useForceA1 = true;
        actionFake.useForceA2 = true;

        return cont;
    }
    //Aditional for match history
    //RTAI Next patch tweaks

    public void StartReaction(AnimationEventsContainer cont, int actionNum)
    {

        // Needs isRTAI_active, a computing AI, InFight and no manual control; cont.actions must
        // have an entry at actionNum.
        if (!isRTAI_active || !GameplayController.runtime.isComputeAI || curMode != AIMode.InFight || isManual)
            return;
        // ReactionRatio decides whether to react at all; missed-hit reactions skip this roll.
        if (UnityEngine.Random.Range(0, 100) < actualTweaks[(int)Tweaks.ReactionRatio] || reactionFromMH)
        {
            // ReactionBlockRatio against ReactionAttackRatio picks block or attack; choosing block
            // ends the reaction-attack run.
            if (UnityEngine.Random.Range(0f, 1f) < (actualTweaks[(int)Tweaks.ReactionBlockRatio] / (actualTweaks[(int)Tweaks.ReactionBlockRatio] + actualTweaks[(int)Tweaks.ReactionAttackRatio])))
            {
                numReactionAttacksPerOneTime = 0;
                if (cont.actions[actionNum].useBlock)
                {
                    // isMHBlock is set only around the call so Block(true) skips its BlockRatio
                    // roll.
                    isMHBlock = true;
                    Block(true);
                    isMHBlock = false;
                }
            }
            else
                if (actualTweaks[(int)Tweaks.ReactionAttackRatio] != 0)
            {
                // Missed-hit reactions neither count toward the reaction cap nor get stopped by
                // it.
                if (!reactionFromMH)
                {
                    numReactionAttacksPerOneTime++;
                    // The value 11 means no cap. Once the cap is passed, RestrictRatio may cancel this
                    // reaction.
                    if (actualTweaks[(int)Tweaks.MaxReactionAttacks] != 11 && numReactionAttacksPerOneTime > actualTweaks[(int)Tweaks.MaxReactionAttacks])
                    {
                        numReactionAttacksPerOneTime = 0;
                        if (UnityEngine.Random.Range(0, 100) < actualTweaks[(int)Tweaks.RestrictRatio])
                            return;
                    }
                }

                bool isAttackStarted = false;
                bool isAttack1 = false;
                if (UnityEngine.Random.Range(0, 100) < actualTweaks[(int)Tweaks.ReactionIgnoreRestrictRatio])
                    isAttackIgnoreRestrict = true;

                // ReactionAttack1 against ReactionAttack2 picks the type; an attack counts as
                // started only when the action allows it and PlaySet returns true.
                if (UnityEngine.Random.Range(0f, 1f) < (actualTweaks[(int)Tweaks.ReactionAttack1] / (actualTweaks[(int)Tweaks.ReactionAttack1] + actualTweaks[(int)Tweaks.ReactionAttack2])))
                {
                    if (cont.actions[actionNum].useA1 && PlaySet(AnimTypes.A1))
                    {
                        isAttackStarted = true;
                        isAttack1 = true;
                    }
                }
                else
                    if (actualTweaks[(int)Tweaks.ReactionAttack2] != 0 && cont.actions[actionNum].useA2 && PlaySet(AnimTypes.A2))
                {
                    isAttackStarted = true;
                    isAttack1 = false;
                }

                // Cleared whether or not an attack started.
                isAttackIgnoreRestrict = false;
                // UseAIForce forces only an attack that started and whose action allows force for
                // that type.
                if (isAttackStarted && UnityEngine.Random.Range(0, 100) < actualTweaks[(int)Tweaks.UseAIForce])
                {
                    if ((isAttack1 && cont.actions[actionNum].useForceA1) || (!isAttack1 && cont.actions[actionNum].useForceA2))
                        fighter.isAIForced = true;
                }
            }
        }
    }

    //Randomized tweaks
    private float GetRandomizedTweak(TweakType type, Tweaks tweak)
    {
        // Each call draws a new spread, so two calls return different values. Base is baseTweaks
        // plus sourceOffset and localOffset when offset is set, plus the rule7 offset when it
        // applies, plus the base spread; base 50 with offsets 5 and 3 on range 100 and width 10
        // gives 58 plus or minus 5. Actual is the unrandomised actual plus its spread, and Limit
        // is the current limit plus its spread.
        int tweakNum = (int)tweak;
        switch (type)
        {
            case TweakType.Base:
                {
                    float source = baseTweaks[tweakNum];
                    if (offset[tweakNum])
                        source += (fighter.enemyStats.sourceOffset + localOffset[tweakNum]) * TweakRange(tweakNum) / 100f;
                    if (use7MaxPercent && enemyLifeLimitCorrectionParams.GetBool(tweak))
                        source += rule7_localOffset[tweakNum] * TweakRange(tweakNum) / 100f;
                    return source + RandomSpread(randomBaseTweaks[tweakNum], tweakNum);
                }

            case TweakType.Actual:
                {
                    float spread = RandomSpread(randomActualTweaks[tweakNum], tweakNum);
                    return actualTweaks_WORandom[tweakNum] + spread;
                }

            case TweakType.Limit:
                return limitTweaks[tweakNum] + RandomSpread(randomLimitTweaks[tweakNum], tweakNum);

            default:
                // Any other type gives 0.
                return 0f;
        }
    }

    private float RandomSpread(float randomPercent, int tweakNum)
    {
        // Half the width, turned from percent of range into units: 10 percent on range 100 gives a
        // value from -5 to 5, on speed's range of 1 from -0.05 to 0.05. A width of 0 gives 0.
        float half = randomPercent / 2f * TweakRange(tweakNum) / 100f;
        return UnityEngine.Random.Range(-half, half);
    }

}
