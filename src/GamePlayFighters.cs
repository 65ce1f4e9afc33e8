/*
 * Coordinates the two Fighter objects of a fight and forwards each lifecycle call (PrepareFight,
 * StartFight, PauseFight, StopFight, RefreshFighting) to both of them. Awake caches the enemy and
 * profile fighter components and the starting height. Init has to run after the characters are
 * loaded, because it finds the animation players and sets up the AI and statistics; it sets
 * isInited last. Update does nothing until isInited is true, and then periodically refreshes the
 * test-tuning analysis output. Hide and Unhide move the whole object far down and back instead of
 * deactivating it.
 */
using UnityEngine;

public class GamePlayFighters : MonoBehaviour
{
    //links
    public CharacterLoader enemy;
    public CharacterLoader profile;
    /// <summary>
    /// Both are assigned only in Init. isFightersReadyToFight dereferences them, so that property
    /// must not be read before Init.
    /// </summary>
    PlayAnimSet enemyAnim;
    PlayAnimSet profileAnim;
    public Fighter fighter1;
    public Fighter fighter2;

    //variables
    public bool isEnemyDamaging;
    public bool isProfileDamaging;
    /// <summary>
    /// Set at the very end of Init and cleared by Disable. Update skips all of its work while this
    /// is false.
    /// </summary>
    public bool isInited;
    public EnemyFighter enemyFighter;
    public ProfileFighter profileFighter;

    /// <summary>
    /// Recorded in Awake. Unhide restores Y to this exact value.
    /// </summary>
    private float m_initialYPosition;
    /// <summary>
    /// Guards Hide and Unhide so that repeated calls neither stack the offset nor restore a
    /// position that was never moved.
    /// </summary>
    private bool m_hidingOffsetApplied;

    public bool isModuleOK
    {
        get
        {
            // Checks only that both characters are assigned. IsFightersLoaded dereferences them
            // without a null check, so check this property first.
            return fighter1.character != null && fighter2.character != null;
        }
    }

    public bool IsFightersLoaded
    {
        get
        {
            return
                fighter1.character.isLoaded
                && fighter2.character.isLoaded;
        }
    }

    public bool isFightersReadyToFight
    {
        get
        {
            // Both animation players must have a current set, and neither set may have animType 9.
            return
                enemyAnim.CurrentSet != null
                && enemyAnim.CurrentSet.animType != 9
                && profileAnim.CurrentSet != null
                && profileAnim.CurrentSet.animType != 9;
        }
    }

    [HideInInspector]
    public float curCheckTime;

    /// <summary>
    /// Copied from the controller in Init. When it is true, both fighters are treated as
    /// EnemyFighter, each with its own AI.
    /// </summary>
    private bool isEnemyVSEnemy;

    public bool isPvPAndNotBotSession;

    private void Awake()
    {
        // Awake runs before Init sets these two flags, so it sees isEnemyVSEnemy as false and
        // isPvPAndNotBotSession at its serialized value.
        if (!isEnemyVSEnemy && !isPvPAndNotBotSession)
        {
            enemyFighter = enemy.GetComponent<EnemyFighter>();
            profileFighter = profile.GetComponent<ProfileFighter>();
        }

        m_initialYPosition = transform.position.y;
    }

    public void SetDefaultPositions()
    {
        // In PvP both fighters are placed at local x -1 and +1. Otherwise only the profile fighter
        // is moved to -1 and turned to -90 degrees yaw.
        if (isPvPAndNotBotSession)
        {
            fighter1.transform.localPosition = new Vector3(-1, 0, 0);
            fighter2.transform.localPosition = new Vector3(1, 0, 0);
        }
        else
        {
            profileFighter.transform.localPosition = new Vector3(-1, 0, 0);
            profileFighter.transform.localEulerAngles = new Vector3(0, -90, 0);
        }
        if (profileAnim != null)
            profileAnim.transform.localPosition = Vector3.zero;
        if (enemyAnim != null)
            enemyAnim.transform.localPosition = Vector3.zero;

        // A BattleCameraController, when present, resets the camera itself. The manual placement
        // below runs only in PvP without one.
        if (BattleCameraController.Instance != null)
        {
            BattleCameraController.Instance.ForceResetCameraTransform();
        }
        else if (GameplayController.runtime.isPvP)
        {
            var cameraTransform = CameraController.runtime.CameraTransform;

            float approachHeight = 1.4f;
            float approachDistance = 4f;
            // Example: fighters at x -1 and x +1 give a center at 0. The camera then sits 4 units
            // along the arena's right axis and 1.4 units up, looking at a point 1 unit above that
            // center.
            var fightersCenter = Vector3.Lerp(fighter1.transform.position, fighter2.transform.position, 0.5f);
            var cameraRightBias = ArenaCenter.runtime.transform.right;
            var cameraPosition = fightersCenter + cameraRightBias * approachDistance + Vector3.up * approachHeight;
            cameraTransform.position = cameraPosition;

            //camera directed to center of 2 fighters with a bit of height offset
            Quaternion idealRotation = Quaternion.LookRotation(
                        (fightersCenter + Vector3.up)- cameraTransform.position
                        , Vector3.up);
            cameraTransform.rotation = idealRotation;
        }
    }

    /// <summary>
    /// Awake fetches profileFighter only when neither session flag is set. This lets callers fetch
    /// it separately.
    /// </summary>
    public void InitProfileFighter()
    {
        profileFighter = profile.GetComponent<ProfileFighter>();
    }

    /// <summary>
    /// With shouldInitStats, both fighters run their full Init, fighter2 first. Otherwise only
    /// animations are set up, and the AI is initialized for each AI-driven side. Statistics and
    /// test-tuning output are set up in both cases, and isInited is set last so Update starts only
    /// afterwards.
    /// </summary>
    public void Init(bool shouldInitStats = false)
    {
        GameplayController.runtime.Log("GP3D initialize");
        isPvPAndNotBotSession = GameplayController.runtime.IsPvPAndNotBotSession;
        if (!isPvPAndNotBotSession)
        {
            enemyAnim = enemy.character.GetComponent<PlayAnimSet>();
            profileAnim = profile.character.GetComponent<PlayAnimSet>();
        }
        else
        {
            // In PvP the animation players come from each fighter's own CharacterLoader, with
            // fighter1 used as the profile side.
            profileAnim = fighter1.GetComponent<CharacterLoader>().character.GetComponent<PlayAnimSet>();
            enemyAnim = fighter2.GetComponent<CharacterLoader>().character.GetComponent<PlayAnimSet>();
        }
        isEnemyVSEnemy = GameplayController.runtime.isEnemyVSEnemy;
        if (shouldInitStats)
        {
            fighter2.Init();
            fighter1.Init();
        }
        else
        {
            fighter1.InitAnimatons();
            fighter2.InitAnimatons();
            // Enemy fighter and AI initialize.
            if (!isPvPAndNotBotSession)
            {
                if (!isEnemyVSEnemy)
                {
                    enemyFighter.ai.Init(enemyFighter);
                }
                else
                {
                    ((EnemyFighter)fighter1).ai.Init((EnemyFighter)fighter1);
                    ((EnemyFighter)fighter2).ai.Init((EnemyFighter)fighter2);
                }
            }
            else
            {
                // Expects a NetworkSession in the scene. In a bot session the bot side is driven
                // by enemyFighter's AI.
                var networkSession = GameObject.FindObjectOfType<NetworkSession>();
                if (networkSession.IsBotSession)
                {
                    enemyFighter.ai.Init(enemyFighter);
                }
            }
        }
        fighter1.statistic.InitStatistic(fighter1);
        fighter2.statistic.InitStatistic(fighter2);
        //Test tuning
        if (!isPvPAndNotBotSession)
        {
            if (FightTestTuning.runtime != null && FightTestTuning.runtime.profileAnalyze != null)
                FightTestTuning.runtime.profileAnalyze.UpdateOutput();
            if (FightTestTuning.runtime != null && FightTestTuning.runtime.enemyAnalyze != null)
                FightTestTuning.runtime.enemyAnalyze.UpdateOutput();
        }
        isInited = true;
    }

    void Update()
    {
        if (GameplayController.runtime.isFighting)
        {
            if (isInited && !GameplayController.runtime.isFightPaused)
            {
                if (GameplayController.runtime.shouldAnalyzeProfile)
                {
                    // During the first analyzeStartDelay seconds of the fight the method returns
                    // before curCheckTime grows, so the timestep only counts from the end of that
                    // delay.
                    if (enemyFighter != null && GameplayController.runtime.currentFightTime < enemyFighter.enemyStats.analyzeStartDelay)
                        return;
                    curCheckTime += Time.deltaTime;
                    if (!isEnemyVSEnemy)
                    {
                        if (enemyFighter != null)
                        {
                            if (curCheckTime >= enemyFighter.enemyStats.analyzeTimestep)
                            {
                                if (profileFighter != null)
                                {
                                    if (FightTestTuning.runtime != null && FightTestTuning.runtime.profileAnalyze != null)
                                        FightTestTuning.runtime.profileAnalyze.UpdateOutput();
                                }
                                if (enemyFighter.character.character != null)
                                {
                                    if (FightTestTuning.runtime != null && FightTestTuning.runtime.enemyAnalyze != null)
                                        FightTestTuning.runtime.enemyAnalyze.UpdateOutput();
                                }
                                curCheckTime = 0;
                            }
                        }
                    }
                }
            }
        }
    }

    public void PrepareFight()
    {
        GameplayController.runtime.Log("Prepare fight GP3D");
        fighter1.PrepareFight();
        fighter2.PrepareFight();
    }

    public void PauseFight(bool isPaused)
    {
        fighter1.PauseFighting(isPaused);
        fighter2.PauseFighting(isPaused);
    }

    public void StartFight()
    {
        fighter1.StartFight();
        fighter2.StartFight();
    }

    public void StopFight()
    {
        fighter1.StopFight();
        fighter2.StopFight();
    }

    public void RefreshFighting()
    {
        fighter1.RefreshFighting();
        // In survival mode fighter2 is refreshed only when SurvivalModeEnemyIndex is 0. fighter1
        // is refreshed in every mode.
        if (!GameplayController.runtime.IsSurvivalMode
            || GameplayController.runtime.SurvivalModeEnemyIndex == 0)
        {
            fighter2.RefreshFighting();
        }
    }

    public void Disable()
    {
        // Clearing isInited stops Update's analysis. The AI is then detached from its fighter and
        // set inactive.
        isInited = false;
        if (!isEnemyVSEnemy)
        {
            enemyFighter.ai.fighter = null;
            enemyFighter.ai.SetMode(AIMode.Inactive);
        }
        else
        {
            if (!isPvPAndNotBotSession)
            {
                ((EnemyFighter)fighter1).ai.fighter = null;
                ((EnemyFighter)fighter1).ai.SetMode(AIMode.Inactive);
                ((EnemyFighter)fighter2).ai.fighter = null;
                ((EnemyFighter)fighter2).ai.SetMode(AIMode.Inactive);
            }
        }
    }

    public void Hide()
    {
        if (!m_hidingOffsetApplied)
        {
            // Moves the object 10000 units down instead of deactivating it, so it and its
            // components stay active.
            transform.position = new Vector3(transform.position.x, transform.position.y - 10000, transform.position.z);
            m_hidingOffsetApplied = true;
        }
    }

    public void Unhide()
    {
        if (m_hidingOffsetApplied)
        {
            // Restores the Y recorded in Awake rather than adding back 10000. Any other Y change
            // made while hidden is therefore discarded.
            transform.position = new Vector3(transform.position.x, m_initialYPosition, transform.position.z);
            m_hidingOffsetApplied = false;
        }
    }

    public Fighter GetOpponent(Fighter fighter)
    {
        // Any argument other than fighter1, including null or an unrelated fighter, returns
        // fighter1.
        return fighter == fighter1 ? fighter2 : fighter1;
    }

    public delegate void Deleg();
}
