/*
 * Builds a character model for an enemy or player profile on this GameObject and then drives its
 * idle and block animation sets. Loading starts in Start (random mode only) or through
 * StartLoading_panel, which shows a loading panel through GlobalDataKeeper and hands StartLoading
 * to it as the callback. The Load coroutine fills currentConfiguration, loads the generator's base
 * and passes the configuration to it. Update then starts Generate once readyForGenerate is true,
 * and Generate attaches the model and raises EventCharacterLoaded. Two frames later Update calls
 * StopLoading to hide the panel. For non-random characters, SetEnded is subscribed to the end of
 * each animation and picks the next set from isBlock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterLoader : MonoBehaviour
{
    public delegate void SetStart(string setName);
    public delegate void SetBlock(bool block);

    /// <summary>
    /// Raised once, at the end of Generate, after isLoaded has been set.
    /// </summary>
    public Action<CharacterLoader> EventCharacterLoaded;
    /// <summary>
    /// Called with the set name whenever SetEnded starts a set and a current set is known.
    /// </summary>
    public SetStart setStart;
    public SetBlock setBlock;

    /// <summary>
    /// Set from the profile sword's hitEffect in PrepareConfig(BaseProfile); it is not reset when a
    /// later profile has no sword, and enemies never set it.
    /// </summary>
    public string CurrentHitEffect = string.Empty;
    /// <summary>
    /// When false, Start does nothing and loading must be started from outside.
    /// </summary>
    public bool loadOnStart = true;
    /// <summary>
    /// Random mode skips PrepareConfig, asks the generator for a random configuration, and plays a
    /// single random idle set without hooking SetEnded.
    /// </summary>
    public bool isRandom;
    /// <summary>
    /// Chooses between enemy and profile data everywhere; it is copied to the generator only in
    /// Awake.
    /// </summary>
    public bool isEnemy;
    public bool isListeningEvents;

    /// <summary>
    /// Set to true when Update starts Generate.
    /// </summary>
    [HideInInspector]
    public bool isAssetBundleLoaded;
    [HideInInspector]
    public BaseEnemy enemy;
    [HideInInspector]
    public BaseProfile profile;

    /// <summary>
    /// True from the end of Generate until DeleteCharacter.
    /// </summary>
    [HideInInspector]
    public bool isLoaded;
    /// <summary>
    /// Set by StartLoading_panel and Load and cleared by StopLoading; Update starts Generate only
    /// while this is true.
    /// </summary>
    [HideInInspector]
    public bool isLoading;

    [HideInInspector]
    public CharacterGenerator generator;
    /// <summary>
    /// The generated model; Load destroys it before building a new one.
    /// </summary>
    public GameObject character;
    /// <summary>
    /// When set, the model is parented and layered under this object instead of under this
    /// transform.
    /// </summary>
    public GameObject parentGameObject;

    public string animName = "01_idle";

    /// <summary>
    /// Returns the name from enemy or profile as chosen by isEnemy; it gives an empty string when
    /// that source is null, even if the other one is set.
    /// </summary>
    public string characterName
    {
        get
        {
            if (isEnemy)
            {
                if (enemy != null)
                {
                    return enemy.enemyName;
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                if (profile != null)
                {
                    return profile.playerName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Public backing field, so writing it directly skips the statistics kept by the isBlock
    /// setter.
    /// </summary>
    [HideInInspector]
    public bool _isBlock = false;
    /// <summary>
    /// Rebuilt by InitSets from the global animation list; SetEnded picks from these at random.
    /// </summary>
    private List<AnimationSet> idle_sets = new List<AnimationSet>();
    private List<AnimationSet> block_sets = new List<AnimationSet>();
    /// <summary>
    /// Cached in Awake and may be null; SetEnded checks it before asking the fighter to play a set.
    /// </summary>
    private Fighter fighter;
    [HideInInspector]
    public bool prevIsBlock;

    /// <summary>
    /// While GameplayController analyzes the profile, setting true counts a block and setting false
    /// records when the block finished; the value is stored either way and is not compared with the
    /// old one, so two true writes count two blocks.
    /// </summary>
    public bool isBlock
    {
        get
        {
            return _isBlock;
        }
        set
        {
            if (GameplayController.runtime != null && GameplayController.runtime.shouldAnalyzeProfile)
            {
                if (value)
                {
                    fighter.statistic.AddBlock();
                    if (GlobalDataKeeper.runtime.gameStartedFromMenu && ML_SavedInfoHelper.runtime.level != null)
                    {
                        // Climbs parent links until null, so every ancestor progress element is
                        // counted too; a level element with two ancestors gets three increments.
                        for (BaseProgressElement curElement = GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(ML_SavedInfoHelper.runtime.level.id); curElement != null; curElement = curElement.parent)
                        {
                            if (fighter is EnemyFighter)
                            {
                                curElement.lastFightStats.enemyBlocks++;
                            }
                            else
                            {
                                curElement.lastFightStats.profileBlocks++;
                            }
                        }
                    }
                }
                else if (GameplayController.runtime.shouldAnalyzeProfile)
                {
                    fighter.statistic.AddFinishBlockTime();
                }
            }

            _isBlock = value;
        }
    }

    /// <summary>
    /// Makes sure a CharacterGenerator exists, reusing the component on this object or adding one;
    /// Load calls this again after Reload has cleared generator.
    /// </summary>
    private void Awake()
    {
        if (generator == null)
        {
            generator = GetComponent<CharacterGenerator>();

            if (generator == null)
            {
                generator = gameObject.AddComponent<CharacterGenerator>();
            }
        }

        generator.isEnemy = isEnemy;

        fighter = GetComponent<Fighter>();

        // Resets the countdown that Update uses to delay StopLoading.
        framesToStopLoading = 2;
    }

    private void Start()
    {
        if (!loadOnStart)
            return;

        // Skipped when returning from a game, so a loader flagged as once-only does not rebuild
        // its model.
        if (loadOnStartOnce && GlobalDataKeeper.runtime.isFromGame)
            return;

        // Only random loaders start loading here; non-random ones wait for an explicit call.
        if (isRandom)
        {
            StartLoading_panel(false);
            return;
        }
    }

    /// <summary>
    /// Does nothing when the matching source is null, which leaves the previous
    /// currentConfiguration in place.
    /// </summary>
    public void PrepareConfig()
    {
        if (isEnemy && enemy != null)
        {
            PrepareConfig(enemy);
        }
        else if (!isEnemy && profile != null)
        {
            PrepareConfig(profile);
        }
    }

    /// <summary>
    /// Keys are the slot names that generator.CreateWithConfig receives. Helmet, body, boot, glove
    /// and sword are always added, even when null; head, necklace and cloak depend on the enemy's
    /// flags, and two-handed enemies get no shield. A new dictionary is made each call, so Add
    /// cannot hit a duplicate key.
    /// </summary>
    public void PrepareConfig(BaseEnemy enemy)
    {
        currentConfiguration = new Dictionary<string, CharacterElement>();
        if (enemy.isHeadOn)
            currentConfiguration.Add("head", enemy.head);
        currentConfiguration.Add("helmet", enemy.helmet);
        currentConfiguration.Add("body", enemy.body);
        currentConfiguration.Add("boot", enemy.boots);
        currentConfiguration.Add("glove", enemy.gloves);
        if (enemy.isChainOn)
            currentConfiguration.Add("necklace", enemy.chain);
        if (enemy.isCloakOn)
            currentConfiguration.Add("cloak", enemy.cloak);
        currentConfiguration.Add("sword", enemy.sword);
        if (!enemy.isTwoHanded)
            currentConfiguration.Add("shield", enemy.shield);
    }

    /// <summary>
    /// CheckWearedItems runs first so the slots below reflect what is worn. Cloth slots are added
    /// only when cloth exists, and isHeadOnly leaves only head among them; helmet, sword and shield
    /// are added only when non-null.
    /// </summary>
    public void PrepareConfig(BaseProfile player)
    {
        currentConfiguration = new Dictionary<string, CharacterElement>();
        player.CheckWearedItems();
        if (player.cloth != null)
        {
            if (player.isHead)
                currentConfiguration.Add("head", player.cloth.head);
            if (!player.isHeadOnly)
            {
                currentConfiguration.Add("body", player.cloth.body);
                currentConfiguration.Add("boot", player.cloth.boots);
                currentConfiguration.Add("glove", player.cloth.gloves);
                if (player.cloth.isChain)
                    currentConfiguration.Add("necklace", player.cloth.chain);
                if (player.cloth.isCloak)
                    currentConfiguration.Add("cloak", player.cloth.cloak);
            }
        }
        if (player.helmet != null)
            currentConfiguration.Add("helmet", player.helmet);
        if (player.sword != null)
        {
            currentConfiguration.Add("sword", player.sword);
            CurrentHitEffect = player.getItemSword().hitEffect;
        }
        if (player.shield != null)
            currentConfiguration.Add("shield", player.shield);
    }

    /// <summary>
    /// Returns without clearing the lists when neither enemy nor profile is set.
    /// </summary>
    private void InitSets()
    {
        if (enemy == null && profile == null)
            return;

        idle_sets.Clear();
        block_sets.Clear();

        if (GlobalDataKeeper.runtime != null)
            for (int i = 0; i < GlobalDataKeeper.runtime.animSet.Count; i++)
            {
                AnimationSet curSet = GlobalDataKeeper.runtime.animSet[i];
                // animType 0 feeds the idle list and 1 the block list; every other type is ignored
                // here.
                if (curSet.animType == 0)
                {
                    // && binds tighter than ||: players accept modeTag 1, while enemies accept 1
                    // when one-handed and 2 when two-handed. For a two-handed enemy a modeTag 2
                    // set is kept and a modeTag 1 set is skipped.
                    if (!isEnemy && curSet.modeTag == 1 || (isEnemy &&
                        (curSet.modeTag == 1 && !enemy.isTwoHanded || curSet.modeTag == 2 && enemy.isTwoHanded)))
                        if (!idle_sets.Contains(curSet))
                            idle_sets.Add(curSet);
                }
                else if (curSet.animType == 1)
                {
                    if (!isEnemy && curSet.modeTag == 1 || (isEnemy &&
                        (curSet.modeTag == 1 && !enemy.isTwoHanded || curSet.modeTag == 2 && enemy.isTwoHanded)))
                        if (!block_sets.Contains(curSet))
                            block_sets.Add(curSet);
                }
            }
    }

    /// <summary>
    /// Marks isPanel so that StopLoading later hides the panel; the panel type comes from
    /// forceLoadingType when shouldUseForceLoadingType is set, otherwise from
    /// PlayerEditor.CheckLoadingType. Without GlobalDataKeeper it loads at once with no panel.
    /// </summary>
    public void StartLoading_panel(bool frompvp = false)
    {
        isLoading = true;
        if (GlobalDataKeeper.runtime != null)
        {
            LoadingPanelController.LoadingPanelType panelType = LoadingPanelController.LoadingPanelType.Global;
            if (shouldUseForceLoadingType)
            {
                panelType = forceLoadingType;
            }
            else
            {
                panelType = PlayerEditor.CheckLoadingType();
            }
            isPanel = true;
            if (frompvp)
                GlobalDataKeeper.runtime.SetLoading(true, StartLoading, panelType, true);
            else
                GlobalDataKeeper.runtime.SetLoading(true, StartLoading, panelType, false);
        }
        else
            StartLoading();
    }

    /// <summary>
    /// Runs Load as a coroutine on this component, so it stops if this object is disabled or
    /// destroyed.
    /// </summary>
    public void StartLoading()
    {
        StartCoroutine(Load());
    }

    /// <summary>
    /// Prepares and requests the model but does not attach it: readyForGenerate is cleared here,
    /// and Update starts Generate once it becomes true again.
    /// </summary>
    public IEnumerator Load()
    {
        isLoading = true;
        readyForGenerate = false;

        if (!isRandom)
            PrepareConfig();

        if (character != null)
        {
            // Destroy takes effect at the end of the frame, so character is cleared at once to let
            // Update and Generate treat the model as gone.
            Destroy(character.gameObject);
            character = null;
        }

        if (generator == null)
        {
            Awake();
        }
        yield return StartCoroutine(generator.LoadBase());

        // Polls once per frame on the shared static flag, so every loader waits for the same
        // download.
        while (CharacterGenerator.isDatabaseDownloading)
        {
            yield return null;
        }

        if (isRandom)
        {
            generator.CreateWithRandomConfig("character");
        }
        else if (isEnemy && enemy != null)
        {
            generator.CreateWithConfig(currentConfiguration);
        }
        else if (!isEnemy && profile != null)
        {
            generator.CreateWithConfig(currentConfiguration);
        }
        else
        {
            // Nothing is created in this case and isLoading stays set.
            Debug.LogError("WrongName, name = " + (enemy != null ? enemy.enemyName : string.Empty) + ", isEnemy = " + isEnemy + ", isRandom = " + isRandom + ", enemy = " + enemy + ", profile = " + profile);
        }
    }

    /// <summary>
    /// True only while a panel shown by StartLoading_panel is up; StopLoading hides the panel only
    /// then.
    /// </summary>
    public bool isPanel = false;
    /// <summary>
    /// Always clears shouldStopLoading; when not loading, that is all it does.
    /// </summary>
    public void StopLoading()
    {
        shouldStopLoading = false;
        if (isLoading)
        {
            isLoading = false;
            if (GlobalDataKeeper.runtime != null && isPanel)
            {
                GlobalDataKeeper.runtime.SetLoading(false, null, LoadingPanelController.LoadingPanelType.Global, false);
                isPanel = false;
            }
        }
    }

    public bool readyForGenerate;
    private int framesToStopLoading = 2;

    /// <summary>
    /// The countdown runs before the early return below, so it still advances after the model
    /// exists. With shouldStopLoading set, the first frame takes framesToStopLoading from 2 to 1
    /// and the second from 1 to 0, then StopLoading runs and the counter goes back to 2.
    /// </summary>
    private void Update()
    {
        if (shouldStopLoading)
        {
            framesToStopLoading--;
            if(framesToStopLoading == 0)
            {
                StopLoading();
                framesToStopLoading = 2;
            }
        }
        if (character != null)
            return;

        if (isLoading && readyForGenerate)
        {
            isAssetBundleLoaded = true;
            // readyForGenerate is cleared right away, so each ready signal starts only one
            // Generate even while the model is still null.
            StartCoroutine("Generate");
            readyForGenerate = false;
        }
    }

    private bool shouldStopLoading;

    public PlayAnimSet playSet;
    private Dictionary<string, CharacterElement> currentConfiguration;
    /// <summary>
    /// Polls generator.Generate once per frame until it returns a model, then attaches and
    /// configures it.
    /// </summary>
    IEnumerator Generate()
    {
        while (character == null)
        {
            character = generator.Generate();
            if (character != null)
            {
                character.GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
                // Kept far out along X while it is being built; it is moved to the parent's origin
                // once attached.
                character.transform.localPosition = new Vector3(10000f, 0, 0f);
            }
            yield return 0;
        }

        if (character != null)
        {
            if (parentGameObject != null)
            {
                character.transform.parent = parentGameObject.transform;
                // Only the model's root object takes the layer. The sword trail, either its trail
                // object or its own GameObject, is given the same layer so that it is drawn with
                // the model.
                character.layer = parentGameObject.layer;

                FighterEffectsContainer effCont = GetComponent<FighterEffectsContainer>();
                if (effCont != null)
                {
                    if (effCont.swordTrailEffect != null)
                    {
                        var trail = effCont.swordTrailEffect;
                        if (trail._trailObject != null)
                        {
                            trail._trailObject.layer = character.layer;
                        }
                        else
                        {
                            trail.gameObject.layer = character.layer;
                        }
                    }
                }
            }
            else
            {
                character.transform.parent = this.transform;
                character.layer = this.gameObject.layer;
            }

            character.transform.localPosition = Vector3.zero;
            character.transform.localRotation = Quaternion.identity;
            // Overrides the identity rotation set just before, so the model ends up turned 180
            // degrees about Y relative to its parent.
            character.transform.localEulerAngles = new Vector3(0, 180, 0);

            // Takes the model's first child as the skeleton root, so the model must have at least
            // one child; its scale is reset and overall size comes from the scale set on the model
            // itself.
            Transform root = character.transform.GetChild(0);

            root.localScale = Vector3.one;

            if (enemy != null)
            {
                // For example, an enemy scale of 1.2 gives a local scale of (1.2, 1.2, 1.2).
                character.transform.localScale = enemy.scale * Vector3.one;
            }
            else
            {
                character.transform.localScale = Vector3.one;
            }

            playSet = character.AddComponent<PlayAnimSet>();

            if (isEnemy)
            {
                character.name = "ENEMY";
            }
            else
            {
                character.name = "PROFILE";
                SetProfileSpeed();
            }

            // Slow motion is copied into the player only when it is enabled and FightTestEditor is
            // present.
            if(GameplayController.runtime != null)
            {
                if(GameplayController.runtime.slowMoEnabled)
                {
                    if(FightTestEditor.runtime != null)
                    {
                        playSet.slowMoModifyer = GameplayController.runtime.gameplaySpeed;
                    }
                }
            }

            // Runs after enemy or profile is known and before the first set is chosen below.
            InitSets();

            if (isEnemy)
            {
                if (!isRandom)
                {
                    // Each finished animation calls SetEnded, CanPlaySet filters which sets may
                    // play, and the direct SetEnded call starts the first one.
                    playSet.animationEnded += SetEnded;
                    playSet.animationCheck = CanPlaySet;
                    SetEnded();
                }
                else
                {
                    if (idle_sets != null && idle_sets.Count > 0)
                    {
                        playSet.CurrentSet = idle_sets[UnityEngine.Random.Range(0, idle_sets.Count)];
                    }
                    else if (enemy != null)
                    {
                        // Builds "02_idle" for a two-handed enemy and "01_idle" otherwise.
                        playSet.PlayAnim("0" + (enemy.isTwoHanded ? "2" : "1") + "_idle");
                    }
                    else
                    {
                        playSet.PlayAnim("01_idle");
                    }
                }
            }
            else
            {
                if (!isRandom)
                {
                    playSet.animationEnded += SetEnded;
                    playSet.animationCheck = CanPlaySet;
                    SetEnded();
                }
                else
                {
                    if (idle_sets != null && idle_sets.Count > 0)
                    {
                        playSet.CurrentSet = idle_sets[UnityEngine.Random.Range(0, idle_sets.Count)];
                    }
                    else
                    {
                        playSet.PlayAnim("01_idle");
                    }
                }
            }

            isLoaded = true;
            // isLoaded is already true when listeners run, and shouldStopLoading then starts
            // Update's countdown to hide the panel.
            EventCharacterLoaded.SafeInvoke(this);
            shouldStopLoading = true;
            yield return 0;
        }
        else
        {
            shouldStopLoading = true;
            yield return 0;
        }
    }

    /// <summary>
    /// With InventoryEditor1 present it uses the profile's aSpeed, which needs profile to be set;
    /// otherwise the speed is set to 1.
    /// </summary>
    public void SetProfileSpeed()
    {
        if (InventoryEditor1.runtime != null)
            playSet.SpeedModifyer = profile.aSpeed;
        else
            playSet.speedModifyer = 1;
    }

    public void CheckAnimations()
    {
    }

    #region ProfileScene

    /// <summary>
    /// Static, so it empties the generator's base object cache for every loader; DestroyImmediate
    /// with true also destroys the asset objects, and unused assets are then unloaded.
    /// </summary>
    public static void FreeBaseBundles()
    {
        List<string> keys = new List<string>();
        keys.AddRange(CharacterGenerator.characterBaseObjects.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            DestroyImmediate(CharacterGenerator.characterBaseObjects[keys[i]], true);
        }
        CharacterGenerator.characterBaseObjects.Clear();
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Does nothing without a generator. It always resets isLoaded and drops both profile and
    /// enemy, so a later Load needs new data, otherwise it logs the error in Load.
    /// </summary>
    public void DeleteCharacter(bool needToClearMemory = true)
    {
        if (generator == null)
            return;

        if (character != null)
        {
            DestroyImmediate(character.gameObject);
        }

        if (needToClearMemory)
        {
            // Clears each configured element before emptying the dictionary, then frees memory
            // through ClearMem.
            if (currentConfiguration != null)
            {
                List<CharacterElement> ces = new List<CharacterElement>();
                ces.AddRange(currentConfiguration.Values);
                for (int i = 0; i < ces.Count; i++)
                {
                    ces[i].ClearElement();
                }
                currentConfiguration.Clear();
            }

            ClearMem();
        }

        isLoaded = false;
        profile = null;
        enemy = null;
    }

    /// <summary>
    /// Clears only the cloth elements; helmet, sword and shield are left as they are.
    /// </summary>
    public void RefreshProfileCloth()
    {
        if (profile == null || profile.cloth == null)
            return;
        if (profile.cloth.body != null)
            profile.cloth.body.ClearElement();
        if (profile.cloth.boots != null)
            profile.cloth.boots.ClearElement();
        if (profile.cloth.chain != null)
            profile.cloth.chain.ClearElement();
        if (profile.cloth.cloak != null)
            profile.cloth.cloak.ClearElement();
        if (profile.cloth.gloves != null)
            profile.cloth.gloves.ClearElement();
        if (profile.cloth.head != null)
            profile.cloth.head.ClearElement();

        ClearMem();
    }

    /// <summary>
    /// Starts Unity's unloading of unreferenced assets and forces a full garbage collection.
    /// </summary>
    public static void ClearMem()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    #endregion

    /// <summary>
    /// Chooses the next set after one ends. The animation events editor takes over when it loops
    /// for this side, a finished fight plays nothing, and otherwise the choice follows isBlock.
    /// </summary>
    public void SetEnded()
    {
        if (AnimationEventsEditor.runtime != null && AnimationEventsEditor.runtime.isAnimationLooped && AnimationEventsEditor.runtime.isEnabled && (isEnemy == AnimationEventsEditor.runtime.isEnemy))
        {
            AnimationEventsEditor.runtime.SetEnded();
            return;
        }
        // Every path in this branch returns, so after the fight no new set replaces the victory or
        // fail animation.
        if (GameplayController.runtime != null && GameplayController.runtime.isFightFinished)
        {
            if (fighter != null)
                if (fighter.anim.prevSet != null)
                    if (fighter.anim.prevSet.animType == (int)AnimTypes.Victory || fighter.anim.prevSet.animType == (int)AnimTypes.Fail)
                        return;
            return;
        }

        if (!isBlock)
        {
            if (fighter != null)
            {
                // In easy-gesture mode a player plays A1 and returns even when that fails, so no
                // idle fallback runs.
                if (!isEnemy && InGameEDITGestureSystem.runtime != null && InGameEDITGestureSystem.runtime.easyGesturesStarted)
                {
                    if (fighter.PlaySet(AnimTypes.A1))
                    {
                        if (setStart != null && playSet.CurrentSet != null)
                            setStart(playSet.CurrentSet.setName);
                    }
                    return;
                }

                // The fighter's own choice comes first; the loader's lists are used only when it
                // plays nothing or there is no fighter.
                if (fighter.PlaySet(AnimTypes.Idle))
                {
                    if (setStart != null && playSet.CurrentSet != null)
                        setStart(playSet.CurrentSet.setName);
                    return;
                }
            }

            if (idle_sets != null && idle_sets.Count > 0)
            {
                playSet.CurrentSet = idle_sets[UnityEngine.Random.Range(0, idle_sets.Count)];
                if (setStart != null)
                    setStart(playSet.CurrentSet.setName);
            }
            else if (playSet != null && enemy != null)
            {
                if (isEnemy)
                {
                    playSet.PlayAnim("0" + (enemy.isTwoHanded ? "2" : "1") + "_idle");
                }
                else
                {
                    playSet.PlayAnim("01_idle");
                }
            }
        }
        else
        {
            if (fighter != null)
            {
                if (!isEnemy && InGameEDITGestureSystem.runtime != null && InGameEDITGestureSystem.runtime.easyGesturesStarted)
                {
                    if (fighter.PlaySet(AnimTypes.A1))
                    {
                        if (setStart != null && playSet.CurrentSet != null)
                            setStart(playSet.CurrentSet.setName);
                    }
                    return;
                }

                if (fighter.PlaySet(AnimTypes.Block))
                {
                    if (setStart != null)
                        setStart(playSet.CurrentSet.setName);
                    return;
                }
            }

            // Same order as the idle branch, with Block sets in place of Idle sets.
            if (block_sets != null && block_sets.Count > 0)
            {
                playSet.CurrentSet = block_sets[UnityEngine.Random.Range(0, block_sets.Count)];
                if (setStart != null)
                    setStart(playSet.CurrentSet.setName);
            }
            else
            {
                if (isEnemy)
                {
                    playSet.PlayAnim("0" + (enemy.isTwoHanded ? "2" : "1") + "_idle");
                }
                else
                {
                    playSet.PlayAnim("01_idle");
                }
            }
        }
    }

    /// <summary>
    /// Always allows sets while MainAnimCust is active. Otherwise any set other than Fail or
    /// Victory passes, and those two pass only when their isFromBlock or isFromIdle flag matches
    /// the current isBlock: a Victory set marked isFromIdle passes when not blocking and is refused
    /// while blocking unless it is also marked isFromBlock.
    /// </summary>
    private bool CanPlaySet(AnimationSet curSet)
    {
        if (MainAnimCust.isAnimCustActive)
        {
            return true;
        }
        if (!((curSet.isFromBlock && isBlock) ||
            (curSet.isFromIdle && !isBlock) ||
            (curSet.animType != (int)AnimTypes.Fail && curSet.animType != (int)AnimTypes.Victory)))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Clearing generator makes Load run Awake again; Start then decides whether to reload, which
    /// by itself happens only in random mode.
    /// </summary>
    public void Reload()
    {
        Destroy(character);
        character = null;
        generator = null;
        Start();
    }
    /// <summary>
    /// When set, Start skips loading if GlobalDataKeeper reports a return from a game.
    /// </summary>
    public bool loadOnStartOnce;
    public bool isOnlyHaveAnim;
    /// <summary>
    /// When true, StartLoading_panel uses forceLoadingType instead of asking PlayerEditor.
    /// </summary>
    public bool shouldUseForceLoadingType = false;
    public LoadingPanelController.LoadingPanelType forceLoadingType = LoadingPanelController.LoadingPanelType.Global;
}
