using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The fight's hub. Holds the fight and damage tuning (copied to and from GameplayInfo), the two
/// fighters and the fight screen, and runs a fight: prepare (before-fight sets and countdown),
/// start, pause, the end when a side's health runs out (or the time, in a timed fight), the
/// recovery offer after a loss, and the after-fight panels and sets. The damage itself comes from
/// the animation events, which Init routes to the fighters here.
/// </summary>
public class GameplayController : MonoBehaviour
{
    public static GameplayController runtime;

    /// <summary>
    /// What is being fought: a campaign level (Challenge), a survival run, or a duel against a
    /// bot, a player over the network, or a player on the local network (LAN).
    /// </summary>
    public enum GameMode
    {
        Challenge,
        Survival,
        BotDuel,
        MultiplayerDuel,
        LANDuel
    }

    //links
    public GamePlayFighters fighters;
    public GamePlayUI gpInterface;

    [NonSerialized]
    public GamePlayMath math;
    [NonSerialized]
    public AnimationEvents events;

    /// <summary>The log labels of the fight screen that Log writes to.</summary>
    [NonSerialized]
    public List<UILabel> log_labels = new List<UILabel>();

    //gesture tuning
    public bool easyGesturesEnabled;
    public float easyGesturesStartingTime = 0.5f;
    public float endGestureTouchRadius = 100f;
    public float endGestureTouchTime = 0.1f;
    public float epsilonBlock = 0.2f;
    public float timeToDetectBlock = 0.07f;
    public float blockFollowPercent = 0.5f;

    //fight tuning
    public float maxSpeed = 1f;
    public int frequencyBaseTime = 120;
    public float healthPotionValue = 25f;
    public float energyPotionValue = 25f;
    public float maxDamageIdle = 25f;
    public float maxDamageBlock = 18f;
    public float k_Block = 0.2f;
    public float k_BlockAttack = 0.5f;
    public float koef_Common = 1f;
    /// <summary>The damage multiplyer of the level being fought (Level.damKoef).</summary>
    public float koef_curLevel = 1f;
    public float gameplaySpeed = 1f;
    public bool slowMoEnabled;
    public bool caps;

    public bool isFightTimed;
    public float fightTimeLimit = 60f;
    /// <summary>Seconds from the end of the countdown until the fight starts.</summary>
    public float fightStartDelay = 3f;

    //recovery after a loss
    public bool isRecoverUsing = true;
    public int timeToRecover = 10;
    public int priceToRecover = 100;
    public bool isNeedSilverForRecover = true;
    public int lifePercentToRecover = 15;
    public float recoverLifeMultiplyer = 1f;
    public float recoverPriceMultiplyer = 1f;
    public float recoverTimeMultiplyer = 1f;

    //modules
    public bool isComputeAI = true;
    public bool isGetPrizes = true;
    public bool isAFUsing = true;
    public bool isBFUsing = true;
    public bool shouldAnalyzeProfile;
    public bool autoRestart = true;
    public bool showNotifications = true;
    public bool isTestFTPanel;
    public bool isEnemyVSEnemy;

    /// <summary>The prizes of the fight test panel (PrizesInfo.GetPrizesFromFT).</summary>
    public List<Prize> firstWinPrizes = new List<Prize>();
    public List<Prize> secondWinPrizes = new List<Prize>();
    public List<Prize> loosePrizes = new List<Prize>();

    //state
    [NonSerialized]
    public bool isPvP;
    [NonSerialized]
    public bool isFightPreparing;
    [NonSerialized]
    public bool isFightStarting;
    [NonSerialized]
    public bool isFighting;
    [NonSerialized]
    public bool isFightPaused;
    [NonSerialized]
    public bool isFightFinished;
    [NonSerialized]
    public bool isWin;
    /// <summary>The end was forced from the test panel (Win, Loose): no recovery is offered.</summary>
    [NonSerialized]
    public bool isEndForced;
    [NonSerialized]
    public bool wasRecovered;
    [NonSerialized]
    public bool isCurrentLevelPassed;
    [NonSerialized]
    public bool isCurrentLevelLost;
    [NonSerialized]
    public float currentFightTime;
    /// <summary>The fight time from which a timed fight's time counts (moved on by a recovery after a loss on time).</summary>
    private float m_timeCountedFrom;
    [NonSerialized]
    public Level currentLevel;

    /// <summary>Called every fight frame after currentFightTime moved on.</summary>
    public Action timeChanged;

    public Action EventGameStarted;
    public Action EventGameWon;
    public Action EventGameLost;
    /// <summary>Raised at every end of a fight, before EventGameWon or EventGameLost.</summary>
    public Action EventGameFinished;

    public bool IsSurvivalMode { get; set; }
    /// <summary>How many enemies of the survival run are beaten; the current one has this index.</summary>
    public int SurvivalModeEnemyIndex { get; set; }
    /// <summary>The survival run was continued once after a loss (recovered).</summary>
    public bool SurvivalModeHasBeenContinued { get; set; }
    /// <summary>Difficulty (0..100) of the bot of a bot duel.</summary>
    public float CurrentBotDifficultyRating { get; set; }
    /// <summary>Set while the after-fight sets play, so the opponent's animations do not override them.</summary>
    public bool IgnoreMultiplayerAnimationEvents { get; set; }

    private const string c_lastSurvivalFightDateKey = "survivalMode_LastSurvivalFightDate";

    private Coroutine m_startRoutine;

    /// <summary>
    /// A duel against a player (over the network or LAN), not against a bot.
    /// </summary>
    public bool IsPvPAndNotBotSession
    {
        get
        {
            if (!isPvP)
            {
                return false;
            }
            NetworkSession session = CurrentNetworkSession;
            return session == null || !session.IsBotSession;
        }
    }

    public GameMode CurrentGameMode
    {
        get
        {
            if (isPvP)
            {
                NetworkSession session = CurrentNetworkSession;
                if (session != null && session.IsBotSession)
                {
                    return GameMode.BotDuel;
                }
                if (NetworkInitializer.Instance != null && NetworkInitializer.Instance.isMultiplayer)
                {
                    return GameMode.MultiplayerDuel;
                }
                return GameMode.LANDuel;
            }
            return IsSurvivalMode ? GameMode.Survival : GameMode.Challenge;
        }
    }

    private static NetworkSession CurrentNetworkSession
    {
        get
        {
            INetworkManager manager = IWService<NetworkService, INetworkManager>.Instance.Manager;
            return manager != null ? manager.CurrentSession : null;
        }
    }

    /// <summary>The local player's side: fighter1 in a duel against a player, else the profile fighter.</summary>
    private Fighter PlayerFighter
    {
        get
        {
            if (IsPvPAndNotBotSession || isEnemyVSEnemy)
            {
                return fighters.fighter1;
            }
            return fighters.profileFighter;
        }
    }

    private Fighter OpponentFighter
    {
        get
        {
            if (IsPvPAndNotBotSession || isEnemyVSEnemy)
            {
                return fighters.fighter2;
            }
            return fighters.enemyFighter;
        }
    }

    /// <summary>
    /// One controller outlives the scene changes (the menu sets the level on it before the level's
    /// scene loads; the scenes re-point its fighters and fight screen); a reloaded scene's copy
    /// removes itself at once, and the kept controller starts that scene with no fight (and no
    /// survival run: the menu is back).
    /// </summary>
    void Awake()
    {
        if (runtime != null && runtime != this)
        {
            runtime.StopFight();
            runtime.IsSurvivalMode = false;
            DestroyImmediate(gameObject);
            return;
        }
        runtime = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Makes the damage math and the animation events, and routes the events to the fighters.
    /// </summary>
    public void Init()
    {
        Log("GP initialize");
        math = new GamePlayMath();
        events = new AnimationEvents();

        events.setBlock = OnSetBlock;
        events.setAttack = OnSetAttack;
        events.setIdle = OnSetIdle;
        events.retToPrevState = OnReturnToPrevState;
        events.calcDamage = OnCalcDamage;
        events.doDamage = OnDoDamage;
        events.doDamageN = OnDoDamageN;
        events.updateLifebar = LifebarUpdate;
        events.aiForce = OnAIForce;
        events.slowMotion = OnSlowMotion;
        events.shake3DCameraCommand = CameraShake.ShakeOnce;
        events.startBloodEffect = OnBloodEffect;
        events.startHitEffect = OnHitEffect;
        events.sfxSwordAttack = obj => PlaySfx(FighterOf(obj), e => e.swordAttackSFX, p => ItemSfx(p.getItemSword(), false));
        events.sfxWhoosh = obj => PlaySfx(FighterOf(obj), e => e.swordWhooshSFX, p => ItemSfx(p.getItemSword(), true));
        events.sfxAttack = obj => PlayHitSfx(OpponentOf(obj));
        events.sfxDamage = obj => PlayHitSfx(FighterOf(obj));
        events.sfxOther = (obj, sound) => GlobalDataKeeper.runtime.audioControllerWrapper.PlaySound(sound);
        events.setRestrict = OnSetRestrict;
        events.opponentDamaged = (obj, cont, actionNum) => WithOpponentAI(obj, ai => ai.AddDamaged());
        events.startAttackReaction = (obj, cont, actionNum) => WithOpponentAI(obj, ai => ai.StartReaction(cont, actionNum));
        events.doMHAction = obj => WithOpponentAI(obj, ai => ai.DoMHAction());
        events.doMHAttack = obj => WithOpponentAI(obj, ai => ai.DoMHAttack());
        events.doMHBlock = obj => WithOpponentAI(obj, ai => ai.DoMHBlock());
        events.doMHReaction = obj => WithOpponentAI(obj, ai => ai.DoMHReaction());
    }

    /// <summary>
    /// The fight screen is open with its fighters: a fight may be prepared. isFightStarted tells
    /// whether the fight already runs; otherwise the fighters wait on the before-fight panel.
    /// </summary>
    public void Enable(bool isFightStarted)
    {
        enabled = true;
        if (math == null)
        {
            Init();
        }
        isFightFinished = false;
        isFightPaused = false;
        isWin = false;
        isEndForced = false;
        isFighting = isFightStarted;
    }

    /// <summary>
    /// Lets the controller run once the game data are loaded (Update reads the fighters).
    /// </summary>
    public void EnableFight()
    {
        enabled = true;
    }

    /// <summary>
    /// Leaves the fight screen: the fight is stopped and the AI let go.
    /// </summary>
    public void Disable()
    {
        StopFight();
        // GamePlayFighters.Disable lets go of the enemy fighter's AI, which a duel against a
        // player does not have.
        if (fighters != null && fighters.isInited && (fighters.enemyFighter != null || isEnemyVSEnemy))
        {
            fighters.Disable();
        }
        enabled = false;
    }

    /// <summary>
    /// Before the fight: the fighters play their before-fight sets and the AI sets its tweaks. The
    /// fight starts when the countdown (fightStartDelay) is over and both fighters are ready.
    /// </summary>
    public void PrepareToFight()
    {
        Log("Prepare to fight");
        if (math == null)
        {
            Init();
        }
        isFightPreparing = true;
        isFightStarting = false;
        isFighting = false;
        isFightFinished = false;
        isFightPaused = false;
        isWin = false;
        isEndForced = false;
        IgnoreMultiplayerAnimationEvents = false;

        // A fight in the menu (a bot duel) has no level controller to set up its loaded fighters:
        // they are set up for each fight.
        if (LevelControllerNew.runtime == null)
        {
            fighters.Init(true);
        }
        fighters.PrepareFight();
        if (gpInterface != null)
        {
            gpInterface.PrepareFight();
        }
        if (!IsPvPAndNotBotSession && !isEnemyVSEnemy && fighters.enemyFighter != null && fighters.enemyFighter.ai != null && fighters.enemyFighter.ai.fighter == fighters.enemyFighter)
        {
            fighters.enemyFighter.ai.SetMode(AIMode.BeforeFight);
        }

        if (m_startRoutine != null)
        {
            StopCoroutine(m_startRoutine);
        }
        m_startRoutine = StartCoroutine(WaitAndStartFight());
    }

    private IEnumerator WaitAndStartFight()
    {
        float time = 0f;
        while (time < fightStartDelay || !fighters.isFightersReadyToFight)
        {
            // StopFight or a rechoose cancels the start.
            if (!isFightPreparing && !isFightStarting)
            {
                yield break;
            }
            if (isFightPreparing && fighters.isFightersReadyToFight)
            {
                isFightPreparing = false;
                isFightStarting = true;
            }
            time += Time.deltaTime;
            yield return null;
        }
        m_startRoutine = null;
        StartFight();
    }

    /// <summary>
    /// The fight begins: full health (survival keeps the player's), the clock at zero, the fighters
    /// and the AI fighting.
    /// </summary>
    public void StartFight()
    {
        Log("Start fight");
        if (math == null)
        {
            Init();
        }
        isFightPreparing = false;
        isFightStarting = false;
        isFightFinished = false;
        isFightPaused = false;
        isWin = false;
        isEndForced = false;
        wasRecovered = false;
        IgnoreMultiplayerAnimationEvents = false;
        currentFightTime = 0f;
        m_timeCountedFrom = 0f;
        isFighting = true;

        fighters.RefreshFighting();
        math.CountFightersParams();
        fighters.StartFight();
        LifebarUpdate(null);

        foreach (BaseProgressElement element in LevelProgressChain())
        {
            element.lastFightStats = new FightStatistic();
        }

        if (EventGameStarted != null)
        {
            EventGameStarted();
        }
    }

    /// <summary>
    /// Pauses or resumes the fight. With isToggle the pause flips (the pause button); otherwise the
    /// fight is set to isPaused. On resume a block released during the pause is applied.
    /// </summary>
    public void PauseFight(bool isToggle = true, bool isPaused = true)
    {
        bool pause = isToggle ? !isFightPaused : isPaused;
        isFightPaused = pause;
        if (fighters != null)
        {
            fighters.PauseFight(pause);
        }
        if (!pause && FightTestEditor.runtime != null)
        {
            FightTestEditor.runtime.CheckUnpause();
        }
    }

    /// <summary>
    /// Ends any fight at once, without a result: back to the before-fight state.
    /// </summary>
    public void StopFight()
    {
        Log("Stop fight");
        if (m_startRoutine != null)
        {
            StopCoroutine(m_startRoutine);
            m_startRoutine = null;
        }
        isFightPreparing = false;
        isFightStarting = false;
        isFighting = false;
        isFightPaused = false;
        isFightFinished = false;
        if (fighters != null && fighters.fighter1 != null && fighters.fighter2 != null)
        {
            fighters.StopFight();
        }
    }

    void Update()
    {
        if (!isFighting || isFightPaused || isFightFinished || fighters == null)
        {
            return;
        }

        currentFightTime += Time.deltaTime;
        if (timeChanged != null)
        {
            timeChanged();
        }
        // The fight screen's time label counts a timed fight's seconds down.
        if (gpInterface != null && gpInterface.gpoi != null && gpInterface.gpoi.timeLabel != null)
        {
            float limit = TimeLimit();
            gpInterface.gpoi.timeLabel.text = limit > 0f ? Mathf.CeilToInt(Mathf.Max(0f, limit - currentFightTime + m_timeCountedFrom)).ToString() : string.Empty;
        }

        Fighter player = PlayerFighter;
        Fighter opponent = OpponentFighter;
        if (player == null || opponent == null)
        {
            return;
        }
        if (player.curHealth <= 0f)
        {
            FinishFight(false);
        }
        else if (opponent.curHealth <= 0f)
        {
            FinishFight(true);
        }
        else if (IsTimeOver())
        {
            FinishFight(player.curHealth >= opponent.curHealth);
        }
    }

    /// <summary>
    /// A timed fight is over.
    /// </summary>
    private bool IsTimeOver()
    {
        float limit = TimeLimit();
        return limit > 0f && currentFightTime - m_timeCountedFrom >= limit;
    }

    /// <summary>
    /// How long a timed fight lasts, 0 for a fight that is not timed. The level's fight mode
    /// decides whether the fight is timed (by its fightTime); with Default, and outside campaign
    /// levels, isFightTimed and fightTimeLimit do.
    /// </summary>
    private float TimeLimit()
    {
        Level level = ML_SavedInfoHelper.runtime != null && !isPvP ? ML_SavedInfoHelper.runtime.level : null;
        if (level != null && level.fightMode != FightMode.Default)
        {
            return level.fightMode == FightMode.Time ? level.fightTime : 0f;
        }
        return isFightTimed ? fightTimeLimit : 0f;
    }

    /// <summary>
    /// A side's health ran out. After a loss the recovery is offered when it is used and not spent
    /// yet (once a fight, once a survival run); otherwise the fight ends.
    /// </summary>
    private void FinishFight(bool win)
    {
        Log(win ? "Fight won" : "Fight lost");
        isWin = win;
        isFightFinished = true;
        isFighting = false;

        bool recoverAllowed = ML_SavedInfoHelper.runtime == null || ML_SavedInfoHelper.runtime.level == null || ML_SavedInfoHelper.runtime.level.useRecoveryPanel;
        bool recoverSpent = IsSurvivalMode ? SurvivalModeHasBeenContinued : wasRecovered;
        if (!win && isRecoverUsing && recoverAllowed && !recoverSpent && !isEndForced && !isPvP && gpInterface != null && gpInterface.recover != null)
        {
            gpInterface.eof_panelToggle.value = true;
            gpInterface.eof_recoverToggle.value = true;
            gpInterface.recover.OpenRecover();
            return;
        }

        if (gpInterface != null)
        {
            gpInterface.eof_panelToggle.value = true;
            gpInterface.eof_finishToggle.value = true;
        }
        End();
        PlayAfterFightAnimations();
    }

    /// <summary>
    /// The fight is over with isWin as its result: the fighters stop, the time goes to the level's
    /// statistics, the result events are raised and the after-fight panel opens. A survival win goes
    /// on to the next enemy.
    /// </summary>
    public void End()
    {
        Log("End of fight");
        isFightFinished = true;
        isFighting = false;
        isFightPaused = false;
        if (m_startRoutine != null)
        {
            StopCoroutine(m_startRoutine);
            m_startRoutine = null;
        }
        fighters.StopFight();

        foreach (BaseProgressElement element in LevelProgressChain())
        {
            element.stats.overallTime += currentFightTime;
            element.lastFightStats.fightLength = currentFightTime;
        }

        if (EventGameFinished != null)
        {
            EventGameFinished();
        }
        if (isWin)
        {
            if (EventGameWon != null)
            {
                EventGameWon();
            }
        }
        else if (EventGameLost != null)
        {
            EventGameLost();
        }

        if (IsSurvivalMode)
        {
            EndSurvivalFight();
            return;
        }

        ShowAfterFightPanel();
    }

    private void ShowAfterFightPanel()
    {
        if (gpInterface == null || !isAFUsing)
        {
            return;
        }
        Level level = ML_SavedInfoHelper.runtime != null ? ML_SavedInfoHelper.runtime.level : null;
        if (level != null && !level.useAFPanel)
        {
            return;
        }

        if (isPvP)
        {
            gpInterface.af_panelToggle_PvP.value = true;
            (isWin ? gpInterface.af_win_PvP : gpInterface.af_loose_PvP).value = true;
            return;
        }

        gpInterface.af_panelToggle.value = true;
        // WinWIndow.Fill reads the level through ML_SavedInfoHelper.
        if (ML_SavedInfoHelper.runtime == null)
        {
            return;
        }
        if (isWin)
        {
            if (level == null || level.useWinPanel)
            {
                gpInterface.af_winToggle.value = true;
                gpInterface.win.Fill();
            }
        }
        else if (level == null || level.useLoosePanel)
        {
            gpInterface.af_looseToggle.value = true;
            gpInterface.loose.Fill();
        }
    }

    /// <summary>
    /// A won survival fight brings the next enemy (the starting ones in order, then the looping
    /// ones round); a lost one ends the run: the score is sent, the next run waits for its timer and
    /// the after-fight panel leads back to the menu.
    /// </summary>
    private void EndSurvivalFight()
    {
        if (isWin)
        {
            SurvivalModeEnemyIndex++;
            SingletonGameObject<ScoreController>.Instance.UpdateSurvivalModeScore();
            StartCoroutine(LoadSurvivalEnemyAndFight());
            return;
        }

        SingletonGameObject<ScoreController>.Instance.UpdateSurvivalModeScore(true);
        SingletonGameObject<ScoreController>.Instance.UpdateSurvivalLeaderboardScoreOnBackend();
        SingletonGameObject<PersistentDataManager>.Instance.SetValue<DateTime>(c_lastSurvivalFightDateKey, DateTime.UtcNow);
        // Under the message, the after-fight panel holds the way back to the menu.
        ShowAfterFightPanel();
        UIModalMessage.Show("NextSurvivalFightIsNotAvailableMessage");
    }

    /// <summary>
    /// A new survival run from its first enemy, with full health.
    /// </summary>
    public void RestartSurvivalModeSession()
    {
        IsSurvivalMode = true;
        SurvivalModeEnemyIndex = 0;
        SurvivalModeHasBeenContinued = false;
        StopFight();
        StartCoroutine(LoadSurvivalEnemyAndFight());
    }

    private IEnumerator LoadSurvivalEnemyAndFight()
    {
        SurvivalModeSettings settings = GlobalDataKeeper.runtime.SurvivalModeSettings;
        string enemyName;
        if (SurvivalModeEnemyIndex < settings.StartingEnemies.Count)
        {
            enemyName = settings.StartingEnemies[SurvivalModeEnemyIndex];
        }
        else
        {
            enemyName = settings.LoopingEnemies[(SurvivalModeEnemyIndex - settings.StartingEnemies.Count) % settings.LoopingEnemies.Count];
        }

        BaseEnemy enemy = GlobalDataKeeper.runtime.enemies.FirstOrDefault(a => a.enemyName == enemyName.Trim());
        if (enemy != null && fighters.enemy.enemy != enemy)
        {
            fighters.enemy.StopLoading();
            fighters.enemy.DeleteCharacter(true);
            fighters.enemy.enemy = enemy;
            fighters.enemy.StartLoading_panel(false);
            while (!fighters.enemy.isLoaded)
            {
                yield return null;
            }
        }

        fighters.Init(true);
        // The next fight begins as one from the before-fight panel: its Continue opens the
        // in-fight panel and prepares the fight.
        gpInterface.bf_panelToggle.value = true;
        FightTestEditor.runtime.ClickContinue();
    }

    /// <summary>
    /// Back into the lost fight (the recovery was paid): the player gets lifePercentToRecover of
    /// the health (times the level's multiplyer) and the fight goes on; after a loss on time the
    /// level's time counts again from here.
    /// </summary>
    public void Recover()
    {
        Log("Recover");
        if (IsTimeOver())
        {
            m_timeCountedFrom = currentFightTime;
        }
        wasRecovered = true;
        if (IsSurvivalMode)
        {
            SurvivalModeHasBeenContinued = true;
        }

        Fighter player = PlayerFighter;
        player.curHealth = Mathf.Max(player.curHealth, Mathf.Min(100f, lifePercentToRecover * recoverLifeMultiplyer));
        player.SetState(CharState.Idle);
        player.PlaySet(AnimTypes.Idle, true);

        isWin = false;
        isFightFinished = false;
        isFightPaused = false;
        isFighting = true;
        fighters.PauseFight(false);
        fighters.StartFight();
        LifebarUpdate(player.gameObject);
        // The fight screen's counts show what the recovery cost.
        if (ProfileInfo.runtime != null)
        {
            ProfileInfo.runtime.UpdateValues();
        }

        foreach (BaseProgressElement element in LevelProgressChain())
        {
            element.stats.recovers++;
            element.lastFightStats.usedRecovers++;
        }
    }

    /// <summary>
    /// The winner plays its after-win set and the loser one of its after-loss sets.
    /// </summary>
    public void PlayAfterFightAnimations()
    {
        IgnoreMultiplayerAnimationEvents = true;
        Fighter player = PlayerFighter;
        Fighter opponent = OpponentFighter;
        if (player == null || opponent == null)
        {
            return;
        }
        Fighter winner = isWin ? player : opponent;
        Fighter looser = isWin ? opponent : player;
        winner.PlaySet(AnimTypes.AfterWin, true);
        looser.PlaySet(UnityEngine.Random.Range(0, 2) == 0 ? AnimTypes.AfterLoose1 : AnimTypes.AfterLoose2, true);
    }

    /// <summary>
    /// Each fighter's rating: an enemy's from its stats (BaseEnemy.GetRating), a player's from its
    /// attack and armours by the same formula at full speed.
    /// </summary>
    public void RatingCalculate()
    {
        if (fighters == null)
        {
            return;
        }
        foreach (Fighter fighter in new Fighter[] { fighters.fighter1, fighters.fighter2 })
        {
            if (fighter == null)
            {
                continue;
            }
            if (fighter.character != null && fighter.character.isEnemy && fighter.character.enemy != null)
            {
                fighter.Rating = fighter.character.enemy.GetRating();
            }
            else
            {
                fighter.Rating = (fighter.armour * 2f + fighter.shieldArmour + fighter.attack) / 4f;
            }
        }
    }

    /// <summary>
    /// Shows both fighters' health (and energy) on the fight screen; obj is the fighter that
    /// changed, or null.
    /// </summary>
    public void LifebarUpdate(GameObject obj)
    {
        if (gpInterface == null || gpInterface.gpoi == null)
        {
            return;
        }
        gpInterface.gpoi.SetHealth();
        gpInterface.gpoi.SetEnergy();
    }

    /// <summary>
    /// Writes a line to the debug log and to the fight screen's log label.
    /// </summary>
    public void Log(string logStr)
    {
        Debug.Log("[GP] " + logStr);
        if (gpInterface != null && gpInterface.log_lbl != null && !log_labels.Contains(gpInterface.log_lbl))
        {
            log_labels.Add(gpInterface.log_lbl);
        }
        foreach (UILabel label in log_labels)
        {
            if (label != null)
            {
                label.text = logStr + "\n" + label.text;
            }
        }
    }

    /// <summary>
    /// The progress element of the level fought from the menu and all its parents; empty when the
    /// fight is not a campaign level's.
    /// </summary>
    private IEnumerable<BaseProgressElement> LevelProgressChain()
    {
        if (!GlobalDataKeeper.runtime.gameStartedFromMenu || IsSurvivalMode || isPvP
            || ML_SavedInfoHelper.runtime == null || ML_SavedInfoHelper.runtime.level == null)
        {
            yield break;
        }
        for (BaseProgressElement element = GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(ML_SavedInfoHelper.runtime.level.id); element != null; element = element.parent)
        {
            yield return element;
        }
    }

    #region Animation events

    private static Fighter FighterOf(GameObject obj)
    {
        return obj != null ? obj.GetComponent<Fighter>() : null;
    }

    /// <summary>The fighter's stance when it is not attacking: blocking while the block is held.</summary>
    private static CharState StanceOf(Fighter fighter)
    {
        return fighter.character != null && fighter.character.isBlock ? CharState.Block : CharState.Idle;
    }

    private void OnSetBlock(GameObject obj, bool isBlock)
    {
        Fighter fighter = FighterOf(obj);
        if (fighter == null)
        {
            return;
        }
        if (fighter.State == CharState.Attack || fighter.State == CharState.AttackBlock)
        {
            fighter.SetState(isBlock ? CharState.AttackBlock : CharState.Attack);
        }
        else
        {
            fighter.SetState(isBlock ? CharState.Block : CharState.Idle);
        }
    }

    private void OnSetAttack(GameObject obj, bool isAttack)
    {
        Fighter fighter = FighterOf(obj);
        if (fighter == null)
        {
            return;
        }
        bool isBlock = fighter.State == CharState.Block || fighter.State == CharState.AttackBlock;
        if (isAttack)
        {
            fighter.SetState(isBlock ? CharState.AttackBlock : CharState.Attack);
        }
        else
        {
            fighter.SetState(isBlock ? CharState.Block : CharState.Idle);
        }
    }

    private void OnSetIdle(GameObject obj)
    {
        Fighter fighter = FighterOf(obj);
        if (fighter != null)
        {
            fighter.SetState(CharState.Idle);
        }
    }

    private void OnReturnToPrevState(GameObject obj)
    {
        Fighter fighter = FighterOf(obj);
        if (fighter != null)
        {
            fighter.SetState(StanceOf(fighter));
        }
    }

    private void OnAIForce(GameObject obj, bool isForced)
    {
        Fighter fighter = FighterOf(obj);
        if (fighter != null)
        {
            fighter.isAIForced = isForced;
        }
    }

    /// <summary>
    /// The damage the attacker's current set will do to its opponent, by both fighters' states.
    /// </summary>
    private void OnCalcDamage(GameObject obj)
    {
        Fighter attacker = FighterOf(obj);
        if (attacker == null || attacker.opponent == null || math == null)
        {
            return;
        }
        bool isEnemyAttacking = attacker == OpponentFighter;
        attacker.opponent.curDamage = math.CountDamage(attacker.opponent.State, attacker.GetCurrentSet(), attacker.State, isEnemyAttacking);
    }

    private void OnDoDamage(GameObject obj)
    {
        DoDamage(FighterOf(obj), true);
    }

    /// <summary>Damage without the opponent's hit reaction.</summary>
    private void OnDoDamageN(GameObject obj)
    {
        DoDamage(FighterOf(obj), false);
    }

    /// <summary>
    /// Takes the calculated damage from the attacker's opponent, which plays its hit reaction (from
    /// block or idle; the heavy one for an A2 attack). In an online duel against a player each side
    /// only damages its own fighter and sends its health (FightController); in a LAN duel each side
    /// plays both fighters' moves and counts both.
    /// </summary>
    private void DoDamage(Fighter attacker, bool withReaction)
    {
        if (attacker == null || attacker.opponent == null || !isFighting || isFightFinished || isFightPaused)
        {
            return;
        }
        Fighter defender = attacker.opponent;
        if (CurrentGameMode == GameMode.MultiplayerDuel && defender != fighters.fighter1)
        {
            return;
        }

        defender.curHealth = Mathf.Max(0f, defender.curHealth - defender.curDamage);
        defender.curDamage = 0f;

        if (withReaction && defender.curHealth > 0f)
        {
            AnimationSet attackSet = attacker.GetCurrentSet();
            bool isHeavy = attackSet != null && attackSet.animType == (int)AnimTypes.A2;
            bool isBlock = defender.State == CharState.Block || defender.State == CharState.AttackBlock;
            AnimTypes reaction = isBlock
                ? (isHeavy ? AnimTypes.Damaged2B : AnimTypes.Damaged1B)
                : (isHeavy ? AnimTypes.Damaged2I : AnimTypes.Damaged1I);
            defender.PlaySet(reaction, true);
        }

        LifebarUpdate(defender.gameObject);

        if (IsSurvivalMode)
        {
            SingletonGameObject<ScoreController>.Instance.UpdateSurvivalModeScore();
        }
    }

    /// <summary>
    /// Slows both fighters' animations to value while the slow motion lasts, when slow motion is on.
    /// </summary>
    private void OnSlowMotion(GameObject obj, bool isStart, float value)
    {
        if (!slowMoEnabled || fighters == null)
        {
            return;
        }
        float modifyer = isStart && value > 0f ? value : gameplaySpeed;
        foreach (Fighter fighter in new Fighter[] { fighters.fighter1, fighters.fighter2 })
        {
            if (fighter != null && fighter.anim != null)
            {
                fighter.anim.SlowMoModifyer = modifyer;
            }
        }
    }

    private static Fighter OpponentOf(GameObject obj)
    {
        Fighter fighter = FighterOf(obj);
        return fighter != null ? fighter.opponent : null;
    }

    /// <summary>Blood on the fighter of the event (self) or on its opponent, by that fighter's BloodEffect.</summary>
    private void OnBloodEffect(GameObject obj, bool self)
    {
        Fighter target = self ? FighterOf(obj) : OpponentOf(obj);
        BloodEffect blood = target != null ? target.GetComponent<BloodEffect>() : null;
        if (blood != null)
        {
            blood.CreateBlood();
        }
    }

    /// <summary>The hit effect of the event fighter's sword (CharacterLoader.CurrentHitEffect), on itself (self) or its opponent.</summary>
    private void OnHitEffect(GameObject obj, bool self)
    {
        Fighter fighter = FighterOf(obj);
        Fighter target = self ? fighter : OpponentOf(obj);
        BloodEffect blood = target != null ? target.GetComponent<BloodEffect>() : null;
        if (blood != null && fighter.character != null)
        {
            blood.CreateHitEffect(target.transform.position, target.transform, target.transform.position - fighter.transform.position, fighter.character.CurrentHitEffect);
        }
    }

    /// <summary>Plays a fighter's sound: an enemy's from its BaseEnemy, a player's from the items it wears.</summary>
    private static void PlaySfx(Fighter fighter, Func<BaseEnemy, string> enemySound, Func<BaseProfile, string> profileSound)
    {
        if (fighter == null || fighter.character == null)
        {
            return;
        }
        CharacterLoader character = fighter.character;
        string sound = character.isEnemy && character.enemy != null ? enemySound(character.enemy)
            : character.profile != null ? profileSound(character.profile) : null;
        if (!string.IsNullOrEmpty(sound))
        {
            GlobalDataKeeper.runtime.audioControllerWrapper.PlaySound(sound);
        }
    }

    /// <summary>The sound of a blow landing on the fighter: on its shield while it blocks, else on its armour.</summary>
    private static void PlayHitSfx(Fighter fighter)
    {
        bool isBlock = fighter != null && (fighter.State == CharState.Block || fighter.State == CharState.AttackBlock);
        PlaySfx(fighter, e => isBlock ? e.shieldSFX : e.clothSFX, p => ItemSfx(isBlock ? p.getItemShield() : p.getItemCloth(), false));
    }

    private static string ItemSfx(BaseItem item, bool whoosh)
    {
        return item == null ? null : whoosh ? item.whooshSFX : item.sfx;
    }

    private void OnSetRestrict(GameObject obj, RestrictTypes type, bool isRestricted)
    {
        Fighter fighter = FighterOf(obj);
        if (fighter != null)
        {
            fighter.SetRestrict(type, isRestricted);
        }
    }

    /// <summary>
    /// An event of a fighter's set that the AI of its opponent hears (a hit taken, an attack to
    /// react to, the actions its missed hits asked for); a player's side has no AI.
    /// </summary>
    private void WithOpponentAI(GameObject obj, Action<GamePlayAI> action)
    {
        EnemyFighter opponent = OpponentOf(obj) as EnemyFighter;
        if (!IsPvPAndNotBotSession && opponent != null && opponent.ai != null && opponent.ai.fighter == opponent)
        {
            action(opponent.ai);
        }
    }

    #endregion
}
