/*
 * Drives a Unity legacy Animation component in two modes. In mode 1 an AnimationSet plays as a
 * chain of clips linked by crossfades. In mode 2 a single named clip plays, with an optional next
 * clip queued behind it. Each frame, Update advances the set time and the clip time, and
 * CheckEvents fires any event container whose start, finish or single time was crossed since the
 * last frame; the containers are looked up by set or clip name in GlobalDataKeeper. DoEvent hands
 * each action to an AnimationEvents object and keeps ranged events that have started in two lists,
 * so FinishAllEvents can close them when playback is cut off. When a clip or set ends on its own,
 * copies kept in the prev* fields let its remaining events still fire while it crossfades out.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PlayAnimSet : MonoBehaviour {
	
	public delegate void AnimSetStarted (AnimationSet curSet);
	public delegate void AnimStarted (int animNum);
	public delegate bool AnimationCheck (AnimationSet curSet);
	public delegate void AnimationEnded ();
	public delegate void AnimationStarted (string animName);
	public delegate void GetCurrentTime(float time, bool isSet);
	
	
	
	/// <summary>
	/// Raised from DoEvent after each instant (eventType 0) action is dispatched, carrying that
	/// action's command.
	/// </summary>
	public System.Action<EventCommands> EventCommandEventActivated;

	/// <summary>
	/// Assigned in Awake, so it refers to whichever instance woke last.
	/// </summary>
	public static PlayAnimSet runtime;

	/// <summary>
	/// Clip name used in mode 2. An empty string means nothing is playing in that mode, and the
	/// mode 2 part of Update returns early.
	/// </summary>
	public string currentAnimName = string.Empty;
	/// <summary>
	/// Filled by PlayAnimation when stopPrev is false. Update switches to it once the current clip
	/// has 0.3 s or less left.
	/// </summary>
	string nextAnimName = string.Empty;

	/// <summary>
	/// Copied from the set's animSpeed when a set starts. It also scales mode 2 replays of the same
	/// clip and the one-frame tolerance in the end checks.
	/// </summary>
	float animSpeed = 1f;
	
	/// <summary>
	/// 1 plays sets and 2 plays single clips. Code tests only for 1, so any other value takes the
	/// single-clip paths.
	/// </summary>
	public int animationMode = 1;
	
	/// <summary>
	/// Mode 2 end callback. When it is null, the finished clip falls back to the idle clip built
	/// from curMode.
	/// </summary>
	public AnimationEnded animEnded;
	/// <summary>
	/// Set-mode end callback. When it has subscribers, a finished or refused set hands control to
	/// them instead of crossfading to idle.
	/// </summary>
	public event AnimationEnded animationEnded;
	public AnimationStarted animationStarted;
	public AnimationStarted animChanged;
	/// <summary>
	/// Consulted only for sets of animType 5 or 6, or a Base set following a Move set, and only
	/// while no editor flag is active. Returning false refuses the set.
	/// </summary>
	public AnimationCheck animationCheck;
	public AnimSetStarted animSetStarted;
	public AnimStarted animStarted;
	/// <summary>
	/// Receives setTime with true on every frame a set runs, and the clip time with false when no
	/// set is running.
	/// </summary>
	public GetCurrentTime getCurrentTime;


	public float curTime = 0;

	AnimationSet _currentSet;
	/// <summary>
	/// Private accessor with no side effects. Assigning it never starts playback; only the public
	/// CurrentSet setter does.
	/// </summary>
	AnimationSet currentSet
	{
		get { return _currentSet; }
		set { _currentSet = value; }
	}

	/// <summary>
	/// Event containers for the current set, keyed by set name. animCont holds those for the
	/// current clip, keyed by clip name.
	/// </summary>
	List<AnimationEventsContainer> setCont = new List<AnimationEventsContainer>();
	List<AnimationEventsContainer> animCont = new List<AnimationEventsContainer>();
	
	public int currentClip;            // Current animation clip
	public string currentName;         // Name of the current animation clip
	
	/// <summary>
	/// A value of -1 marks a set whose containers are loaded but whose time has not yet advanced.
	/// </summary>
	public float setTime = -1;         // How long are we playing set                  
	bool isSetStarted = false;         // First animation in set started


	/// <summary>
	/// Resolved lazily, either from GameplayController or as a standalone instance.
	/// </summary>
	AnimationEvents events;
	bool isPaused = false;

	/// <summary>
	/// When true and a GameplayController exists, its shared events object is used.
	/// </summary>
	public bool isGP = true;

	bool isEnemy { get { return charLoader.isEnemy; } }


	/// <summary>
	/// The getter yields 1 unless ShouldUseModifyer holds. The setter rescales playing states in
	/// place by dividing out the old factor and multiplying in the new one: a speed of 1.5 under a
	/// factor of 1.5, set to 0.5, becomes 1.5 / 1.5 * 0.5 = 0.5.
	/// </summary>
	public float SpeedModifyer
	{
		get { return ShouldUseModifyer ? speedModifyer : 1f; }
		set 
		{ 
			// Zero is rejected because the next change divides by the stored factor.
			if (value == 0f)
				return;
			
			// While a set runs, the current state, the queued duplicate and the outgoing set state
			// all carry the factor, so all three are rescaled.
			if (isSetStarted && ShouldUseModifyer)
			{
				animComponent[currentName].speed /= speedModifyer;
				animComponent[currentName].speed *= value;
				if (dupAnim != null)
				{
					dupAnim.speed /= speedModifyer;
					dupAnim.speed *= value;
				}
				if (prevSetAnim != null)
				{
					prevSetAnim.speed /= speedModifyer;
					prevSetAnim.speed *= value;
				}
			}
			else if (currentAnimName != string.Empty)
			{
				// Outside a set, only the mode 2 clip is rescaled.
				animComponent[currentAnimName].speed /= speedModifyer;
				animComponent[currentAnimName].speed *= value;
			}

			// Stored after rescaling so the next change divides out this value.
			speedModifyer = value;
		}
	}

	/// <summary>
	/// Writing this field directly skips the in-place rescaling the property performs.
	/// </summary>
	public float speedModifyer = 1f;

	public float slowMoModifyer = 1f;

	/// <summary>
	/// Has effect only while GameplayController.runtime exists; otherwise it counts as 1.
	/// </summary>
	public float SlowMoModifyer {
		get {
			return GameplayController.runtime != null ? slowMoModifyer : 1f;
		}
		set {
			// Zero is rejected for the same reason as in SpeedModifyer: the stored value becomes a
			// divisor.
			if (value == 0f)
				return;

			if (isSetStarted && GameplayController.runtime != null)
			{
				animComponent[currentName].speed /= slowMoModifyer;
				animComponent[currentName].speed *= value;

				if (dupAnim != null)
				{
					dupAnim.speed /= slowMoModifyer;
					dupAnim.speed *= value;
				}
				if (prevSetAnim != null)
				{
					prevSetAnim.speed /= slowMoModifyer;
					prevSetAnim.speed *= value;
				}
			}
			else if (currentAnimName != string.Empty)
			{
				animComponent[currentAnimName].speed /= slowMoModifyer;
				animComponent[currentAnimName].speed *= value;
			}
			
			slowMoModifyer = value;
		}
	}
	
	/// <summary>
	/// Ranged containers whose Start fired but whose Finish has not yet. DoEvent checks both lists
	/// to hold back actions that conflict with one still running.
	/// </summary>
	List<AnimationEventsContainer> animStartedEvents = new List<AnimationEventsContainer>();
	List<AnimationEventsContainer> setStartedEvents = new List<AnimationEventsContainer>();



	/// <summary>
	/// The grandparent GameObject is the target of every event. The component therefore has to sit
	/// exactly two levels below the character root that carries CharacterLoader.
	/// </summary>
	void Awake()
	{
		runtime = this;
		animComponent = GetComponent<Animation>();
		parentGO = transform.parent.parent.gameObject;
		charLoader = parentGO.GetComponent<CharacterLoader>();
	}

	/// <summary>
	/// Mode digit for the mode 2 idle name, set by the three-argument PlayAnim. For example, 1
	/// gives "01_idle".
	/// </summary>
	int curMode = 1;

	public AnimationSet CurrentSet
	{
		get { return _currentSet; }
		set
		{
			// A null or empty set is ignored, and whatever is playing continues.
			if (value == null || value.animationNames.Count == 0)
				return;

			animationMode = 1;

			// The current set is stopped unless it is animType 5 or 6 and the new set is animType
			// 0. In that case its events keep running.
			if (currentSet == null || ((currentSet.animType != 5 && currentSet.animType != 6) || value.animType != 0))
				StopPlayingSet();


			// Can only hold when the stop above was skipped, because StopPlayingSet clears
			// currentSet. A Base set then does not interrupt a started non-Move set.
			if (value.animType == (int)AnimType.Base && currentSet != null && currentSet.animType != (int)AnimType.Move && isSetStarted)
				return;

			// After a set that ended on its own, open events are left alone so the prev tracking
			// can still finish them.
			if (!shouldSavePrevAnim)
				FinishAllEvents();

			if (value.animType == 5 || value.animType == 6 || (value.animType == (int)AnimType.Base && currentSet != null && currentSet.animType == (int)AnimType.Move))
			{


				// With the editor flags all clear and a check registered, a refused set clears
				// state and notifies subscribers, or else crossfades to idle.
				if (!MainAnimCust.isAnimCustActive && !EnemiesEditorController.isActive && !ItemEditor.isActive && !AnimationEventsEditor.isActive && animationCheck != null && animationCheck(value) == false)
				{
					if (animationEnded != null)
					{
						currentSet = null;
						isSetStarted = false;
						
						animationEnded();
					}
					else
					{
						// The idle name is "0" + modeTag + "_idle", so modeTag 2 gives "02_idle".
						// Crossfades are divided by both modifiers: 0.3 s at a modifier of 2
						// becomes 0.15 s.
						animComponent.CrossFade("0" + value.modeTag + "_idle", value.startAnimCrossfade / SpeedModifyer / SlowMoModifyer);
				
						currentSet = null;
						isSetStarted = false;
					}
					return;
				}
			}

			currentSet = value;
			
			currentName = currentSet.animationNames[0];
			currentClip = 0;

			// Prev tracking survives only across a natural hand-over. The flag is consumed once,
			// just below.
			if (!shouldSavePrevAnim)
			{	
				prevAnim = null;
				prevAnimCont.Clear();
				prevSet = null;
				prevSetCont.Clear();
			}
			shouldSavePrevAnim = false;

			#region StartFirstClip
			if (currentSet.animationNames.Count == currentClip)
				return;
			
			// The outgoing state is kept so the modifier setters and SetPause still reach it while
			// it fades out.
			if (dupAnim != null)
				prevSetAnim = dupAnim;
			else
				prevSetAnim = animComponent[currentName];

			currentName = currentSet.animationNames[currentClip];

			animSpeed = currentSet.animSpeed;
			
			animComponent[currentName].time = 0;
			animComponent[currentName].speed = animSpeed * SpeedModifyer * SlowMoModifyer;

			// CrossFadeQueued returns a separate queued state, which becomes the one read and sped
			// up. The fade uses the previous set's end crossfade when one was handed over,
			// otherwise this set's start crossfade, and is reset to -1 so it applies only once.
			dupAnim = animComponent.CrossFadeQueued(currentName, (prevSetEndCrossfade != -1 ? prevSetEndCrossfade : (currentSet.startAnimCrossfade)) / SpeedModifyer / SlowMoModifyer, QueueMode.CompleteOthers);
			prevSetEndCrossfade = -1;
			dupAnim.speed = animSpeed * SpeedModifyer * SlowMoModifyer;

			if (animationStarted != null)
				animationStarted(currentSet.setName);

			if (animSetStarted != null)
				animSetStarted(currentSet);

			if (animChanged != null)
				animChanged(currentName);

			curTime = 0;
			
			// Both containers are loaded and their zero-time events fire at once, before
			// isSetStarted is raised. CheckSetContainer also resets setTime to -1.
			CheckSetContainer();
			CheckAnimationContainer();

			isSetStarted = true;

			DoEventStarted();
			#endregion
		}
	}




	/// <summary>
	/// A value of -1 means no handed-over fade. It is set when a set ends with animationEnded
	/// subscribers.
	/// </summary>
	float prevSetEndCrossfade = -1;
	
	/// <summary>
	/// Holds one speed captured at pause. On resume it is restored to every state that was zeroed.
	/// </summary>
	float prevSpeed;

	/// <summary>
	/// The state returned by CrossFadeQueued. When it is non-null, it, not animComponent[name], is
	/// the state whose time and speed count. It is null after a plain CrossFade or Play.
	/// </summary>
	AnimationState dupAnim;
	AnimationState prevSetAnim;

	
	/// <summary>
	/// Only sets of animTypes 2, 3, 5, 6, 10 and 11 respond to SpeedModifyer.
	/// </summary>
	bool ShouldUseModifyer
	{
		get { return currentSet != null && (currentSet.animType == 5 || currentSet.animType == 6 || currentSet.animType == 2 || currentSet.animType == 3 || currentSet.animType == 10 || currentSet.animType == 11); }
	}



	

	/// <summary>
	/// Repeated calls with the same value do nothing. Since Update also returns early while paused,
	/// no events fire during a pause.
	/// </summary>
	public void SetPause(bool paused)
	{
		if (paused == isPaused)
			return;

		if (isPaused)
		{
			if (dupAnim != null)
			{
				dupAnim.speed = prevSpeed;
				animComponent[currentName].speed = prevSpeed;
				if (prevSetAnim != null)
					prevSetAnim.speed = prevSpeed;
			}
			else
				animComponent[currentName].speed = prevSpeed;
			
			isPaused = false;
		}
		else
		{
			if (dupAnim != null)
			{
				prevSpeed = dupAnim.speed;
				dupAnim.speed = 0;
				animComponent[currentName].speed = 0;
				if (prevSetAnim != null)
					prevSetAnim.speed = 0;
			}
			else
			{
				prevSpeed = animComponent[currentName].speed;
				animComponent[currentName].speed = 0;
			}

			isPaused = true;
		}
	}


	Animation animComponent;
	/// <summary>
	/// setTime stays at -1 until the first Update of a set, so both checks compare against that
	/// value right after a set starts.
	/// </summary>
	public bool SetFinished()
	{
		return setTime >= currentSet.finishAt;
	}

	public bool SetStarted ()
	{
		return setTime >= currentSet.startAt;
	}

	/// <summary>
	/// animPrevTime is reset to -1 so the first frame counts any positive event time as crossed.
	/// The clip name comes from the mode.
	/// </summary>
	void CheckAnimationContainer()
	{
		animPrevTime = -1;

		animCont.Clear();

		string animName = animationMode == 1 ? currentName : currentAnimName;

		if (GlobalDataKeeper.runtime.eventsContainersDict.ContainsKey(animName))
			animCont.AddRange(GlobalDataKeeper.runtime.eventsContainersDict[animName]);

		CheckZeroEvents(animCont);
	}

	void CheckSetContainer()
	{
		setCont.Clear();

		if (GlobalDataKeeper.runtime.setEventsContainersDict.ContainsKey(currentSet.setName))
			setCont.AddRange(GlobalDataKeeper.runtime.setEventsContainersDict[currentSet.setName]);

		// Marks the set as not yet advanced. Update clamps it to 0 before adding the frame's time.
		setTime = -1;

		CheckZeroEvents(setCont);
	}

	/// <summary>
	/// Notifies the events object that the set has begun, creating or fetching that object first if
	/// needed.
	/// </summary>
	void DoEventStarted ()
	{
		if (events == null)
		{
			if (isGP && GameplayController.runtime != null)
				events = GameplayController.runtime.events;

			if (events == null)
				events = new AnimationEvents();
		}

		events.StartAt(parentGO, _currentSet);
	}

	CharacterLoader charLoader;
	GameObject parentGO;

	/// <summary>
	/// Does nothing unless FightTestEditor.runtime exists. Start records ranged containers, Finish
	/// removes them, and each action is then filtered and dispatched. A type of None is used for
	/// instant events.
	/// </summary>
	public void DoEvent(AnimationEventsContainer cont, EventTimeType type = EventTimeType.None)
	{
		if (FightTestEditor.runtime == null)
			return;

		// With isGP, the shared events object is re-read on every call.
		if (isGP && GameplayController.runtime != null)
		{
			events = GameplayController.runtime.events;

			if (events == null)
				GameplayController.runtime.Init ();
		}

		// Falls back to a standalone instance when none was obtained.
		if (events == null)
			events = new AnimationEvents();

		// True only when a Finish matches a recorded Start. It lets the target filter below be
		// bypassed.
		bool timeEventFinish = false;
		if (cont.isSetEvent)
		{
			if (type == EventTimeType.Start)
			{
				// A Start is recorded only when the target matches: 0 for any character, 1 when
				// the character is not an enemy, 2 when it is.
				if ((charLoader.isEnemy && cont.eventTarget == 2) || (!charLoader.isEnemy && cont.eventTarget == 1) || cont.eventTarget == 0)
					setStartedEvents.Add(cont);
			}
			// A Finish without a recorded Start removes nothing and leaves timeEventFinish false.
			if (type == EventTimeType.Finish && setStartedEvents.Contains(cont))
			{
				setStartedEvents.Remove(cont);
				timeEventFinish = true;
			}
		}
		else
		{
			if (type == EventTimeType.Start)
			{
				if ((charLoader.isEnemy && cont.eventTarget == 2) || (!charLoader.isEnemy && cont.eventTarget == 1) || cont.eventTarget == 0)
					animStartedEvents.Add(cont);
			}
			if (type == EventTimeType.Finish && animStartedEvents.Contains(cont))
			{
				animStartedEvents.Remove(cont);
				timeEventFinish = true;
			}
		}

		for (int j = 0; j < cont.actions.Length; j++)
		{
			// Actions aimed at the other side are skipped, except when finishing a recorded Start.
			if (!timeEventFinish && ((charLoader.isEnemy && cont.eventTarget == 1) || (!charLoader.isEnemy && cont.eventTarget == 2)))
				continue;
				
			// Finishes and non-switchTo instant events are held back while a running ranged event
			// still holds a conflicting action. A container finishing has already been removed
			// above, so it never blocks itself.
			if (type == EventTimeType.Finish || (type == EventTimeType.None && cont.switchTo == false))
			{
				if (cont.eventType == 0)
				{
					// For instant events, running ranged action types 2, 0, 1, 5, 6 and 4 block
					// Idle, Block, Attack, RestrictControlA, RestrictControlB and
					// RestrictControlAll respectively.
					if (animStartedEvents.FirstOrDefault(a => a.actions.FirstOrDefault(b => (b.actionType == 2 && (cont.actions[j].actionType == (int)EventCommands.Idle)) ||
						(b.actionType == 0 && (cont.actions[j].actionType == (int)EventCommands.Block)) || 
						(b.actionType == 1 && (cont.actions[j].actionType == (int)EventCommands.Attack)) || 
						(b.actionType == 5 && (cont.actions[j].actionType == (int)EventCommands.RestrictControlA)) ||
						(b.actionType == 6 && (cont.actions[j].actionType == (int)EventCommands.RestrictControlB)) || 
						(b.actionType == 4 && (cont.actions[j].actionType == (int)EventCommands.RestrictControlAll))) != null) != null)
						continue;
					
					if (setStartedEvents.FirstOrDefault(a => a.actions.FirstOrDefault(b => (b.actionType == 2 && (cont.actions[j].actionType == (int)EventCommands.Idle)) ||
						(b.actionType == 0 && (cont.actions[j].actionType == (int)EventCommands.Block)) || 
						(b.actionType == 1 && (cont.actions[j].actionType == (int)EventCommands.Attack)) || 
						(b.actionType == 5 && (cont.actions[j].actionType == (int)EventCommands.RestrictControlA)) ||
						(b.actionType == 6 && (cont.actions[j].actionType == (int)EventCommands.RestrictControlB)) || 
						(b.actionType == 4 && (cont.actions[j].actionType == (int)EventCommands.RestrictControlAll))) != null) != null)
						continue;
				}
				else if (cont.eventType == 1)
				{	
					// A ranged action is blocked by any running event that holds the same action
					// type. For example, finishing one Block while another Block is still open
					// leaves the Block in place.
					if (animStartedEvents.FirstOrDefault(a => a.actions.FirstOrDefault(b => b.actionType == cont.actions[j].actionType) != null) != null)
						continue;
					
					if (setStartedEvents.FirstOrDefault(a => a.actions.FirstOrDefault(b => b.actionType == cont.actions[j].actionType) != null) != null)
						continue;
				}
			}
			
			
			if (type == EventTimeType.Finish && cont.eventType == 1)
			{
				// When a ranged Idle (type 2) finishes while any running event still has Block
				// (type 0), Block is started again instead of going idle.
				if ((animStartedEvents.FirstOrDefault(a => a.actions.FirstOrDefault(b => b.actionType == 0) != null) != null ||
					setStartedEvents.FirstOrDefault(a => a.actions.FirstOrDefault(b => b.actionType == 0) != null) != null) && (cont.actions[j].actionType == 2))
				{
					events.SetBlock(cont, parentGO, EventTimeType.Start);
					continue;
				}
			}

			if (cont.eventType == 0)
			{
				// Instant actions are dispatched by EventCommands value, always with
				// EventTimeType.None.
				switch (cont.actions[j].actionType)
				{
				case (int)EventCommands.Attack:
						events.SetAttack(cont, parentGO, EventTimeType.None);
					break;

				case (int)EventCommands.Block:
						events.SetBlock(cont, parentGO, EventTimeType.None);
					break;
					
				case (int)EventCommands.Idle:
						events.SetIdle(cont, parentGO, EventTimeType.None);
					break;
					
				case (int)EventCommands.DmgCalc:
						events.DamageCalc(cont, parentGO);
					break;
					
				case (int)EventCommands.DmgDo:
					
						events.DamageDo(cont, parentGO);
					break;
					
				case (int)EventCommands.DmgDoN:
					
						events.DamageDoN(cont, parentGO);
					break;
					
				case (int)EventCommands.UpdLifebar:
					
						events.UpdateLifebar(cont, parentGO);
					break;
					
				case (int)EventCommands.OpDamaged:
					
						events.OpponentDamaged(cont, parentGO, j);
					break;
					
				case (int)EventCommands.ForceD1ToD2:
					
						events.ForceD1ToD2(cont, parentGO);
					break;
					
				case (int)EventCommands.PlayInputBlckState:
					
						events.PlayInputBlockState(cont, parentGO);
					break;

				case (int)EventCommands.SFX_Attack:

					events.SFX_Attack(cont, parentGO);
					break;
				case (int)EventCommands.SFX_SwordAttack:

					events.SFX_SwordAttack(cont, parentGO);
					break;
				case (int)EventCommands.SFX_SwordWhoosh:

					events.SFX_SwordWhoosh(cont, parentGO);
					break;
				case (int)EventCommands.SFX_Damage:

					events.SFX_Damage(cont, parentGO);
					break;
				case (int)EventCommands.SFX_Other:
					
					events.SFX_Other(cont, j, parentGO);
					break;
				case (int)EventCommands.StartAttackReaction: 
					
					events.StartAttackReaction(cont, parentGO, j);
					break;

				case (int)EventCommands.DoMHAction:

					events.DoMHAction(cont, parentGO);
					break;
				case (int)EventCommands.DoMHAttack:

					events.DoMHAttack(cont, parentGO);
					break;
				case (int)EventCommands.DoMHBlock:

					events.DoMHBlock(cont, parentGO);
					break;
				case (int)EventCommands.DoMHReaction:

					events.DoMHReaction(cont, parentGO);
					break;

				case (int)EventCommands.RestrictControlAll:
					
					events.RestrictControlAll(cont, parentGO, EventTimeType.None);
					break;
					
				case (int)EventCommands.RestrictControlA:
					
					events.RestrictControlA(cont, parentGO, EventTimeType.None);
					break;
					
				case (int)EventCommands.RestrictControlB:
					
					events.RestrictControlB(cont, parentGO, EventTimeType.None);
					break;
					
				case (int)EventCommands.Camera3DShake:
					
					events.Camera3DShake(cont, parentGO, j, EventTimeType.None);
					break;
					
				case (int)EventCommands.Camera3DFlash:
					
					events.Camera3DFlash(cont, parentGO, j, EventTimeType.None);
					break;
					
				case (int)EventCommands.BloodEffect:
					
					events.BloodEffect(cont, parentGO, j);
					break;
					
				case (int)EventCommands.ScreenDamage:
					// Each screen effect case creates a fresh instance of the prefab.
					Instantiate(EffectsController.runtime.ScreenEffectsPrefab).GetComponent<ScreenEffectsController>().ViewScreenBloodEffect();
					break;
					
				case (int)EventCommands.ScreenBlood:
					Instantiate(EffectsController.runtime.ScreenEffectsPrefab).GetComponent<ScreenEffectsController>().ViewScreeDamageEffect();
					break;
					
				case (int)EventCommands.ScreenColored:
					Instantiate(EffectsController.runtime.ScreenEffectsPrefab).GetComponent<ScreenEffectsController>().ViewScreenColoredEffect(Color.clear);
					break;
					
				case (int)EventCommands.HitEffect:
					
					events.HitEffect(cont, parentGO, j);
					break;
				}

				// Raised after the switch for every action that reaches it, whether or not a case
				// matched.
				EventCommandEventActivated.SafeInvoke((EventCommands)cont.actions[j].actionType);
			}
			else if (cont.eventType == 1)
			{
				// Ranged actions are dispatched by their raw action number, passing Start or
				// Finish through.
				switch (cont.actions[j].actionType)
				{
				case 0:

					events.SetBlock(cont, parentGO, type);
					break;

				case 1:

					events.SetAttack(cont, parentGO, type);
					break;

				case 2:

					events.SetIdle(cont, parentGO, type);
					break;

				case 3:

					events.DoVFXSword(cont, parentGO, type);
					break;

				case 4:

					events.RestrictControlAll(cont, parentGO, type);
					break;

				case 5:

					events.RestrictControlA(cont, parentGO, type);
					break;

				case 6:

					events.RestrictControlB(cont, parentGO, type);
					break;

				case 7:

					events.AIForce(cont, parentGO, type);
					break;

				case 8:

					events.OpForceD2(cont, parentGO, type);
					break;

				case 9:

					events.SlowMotion(cont, parentGO, j, type);
					break;

				case 10:

					events.Camera3DShake(cont, parentGO, j, type);
					break;

				case 11:

					events.Camera3DFlash(cont, parentGO, j, type);
					break;

				}
			}
		}
	}
	
	/// <summary>
	/// Closes every open ranged clip event so restrictions don't outlive the clip they belong to.
	/// </summary>
	void FinishStartedAnimEvents()
	{
		int i = 0;
		
		while (i < animStartedEvents.Count)
		{
			int count = animStartedEvents.Count;
			DoEvent(animStartedEvents[i], EventTimeType.Finish);
			// Each DoEvent call with Finish normally removes the entry it was given from
			// animStartedEvents, so the list shrinks. An entry that is not removed is stepped
			// over and cleared below.
			if (animStartedEvents.Count >= count)
				i++;
		}
		
		animStartedEvents.Clear();
	}
	
	/// <summary>
	/// Closes every open ranged set event, in the same way as the clip version.
	/// </summary>
	void FinishStartedSetEvents()
	{
		int i = 0;
		
		while (i < setStartedEvents.Count)
		{
			int count = setStartedEvents.Count;
			DoEvent(setStartedEvents[i], EventTimeType.Finish);
			// DoEvent with Finish normally removes the entry from setStartedEvents, which shrinks
			// the list each pass. An entry that is not removed is stepped over and cleared below.
			if (setStartedEvents.Count >= count)
				i++;
		}
		
		setStartedEvents.Clear();
	}

	/// <summary>
	/// Ignored in set mode. With stopPrev, the switch happens now with a scaled 0.3 s fade; without
	/// it, the name waits until the current clip nears its end.
	/// </summary>
	public void PlayAnimation (string newAnimName, bool stopPrev)
	{
		if (animationMode == 1)
			return;
		
		if (stopPrev == true)
		{
			FinishStartedAnimEvents();
			
			if (currentAnimName == newAnimName)
			{
				// Replaying the same name queues a separate copy so the clip restarts after the
				// current pass instead of jumping back.
				dupAnim = animComponent.CrossFadeQueued(currentAnimName, 0.3f / SpeedModifyer / SlowMoModifyer, QueueMode.CompleteOthers);
				dupAnim.speed = animSpeed * SpeedModifyer * SlowMoModifyer;
			}
			else
			{ 
				dupAnim = null;
				
				currentAnimName = newAnimName;
				
				animComponent.CrossFade(currentAnimName, 0.3f / SpeedModifyer / SlowMoModifyer);
			}
			
			CheckAnimationContainer();

			// Prev tracking is dropped so the old clip's remaining events no longer fire.
			prevAnim = null;
			prevAnimCont.Clear();
			prevSet = null;
			prevSetCont.Clear();
		}
		else
			nextAnimName = newAnimName;
	}
	
	
	/// <summary>
	/// An event fires when prevTime &lt; t &lt;= currentTime, so prevTime 0.48, currentTime 0.52
	/// and startTime 0.5 fire it once. Times of exactly 0 are left to CheckZeroEvents.
	/// </summary>
	void CheckEvents(float currentTime, float prevTime, List<AnimationEventsContainer> cont)
	{
		for (int i = 0; i < cont.Count; i++)
		{
			if (cont[i].eventType == 1)
			{
				// When both edges are crossed in one frame, neither fires and only a warning is
				// logged.
				if (currentTime >= cont[i].startTime && prevTime < cont[i].startTime && cont[i].startTime != 0 && currentTime >= cont[i].finishTime && 
					prevTime < cont[i].finishTime && cont[i].finishTime != 0)
				{
					events.WriteLog("WARNING!!! Start@ and Finish@ in one frame!!");
					continue;
				}
				if (currentTime >= cont[i].startTime && prevTime < cont[i].startTime && cont[i].startTime != 0)
					DoEvent(cont[i], EventTimeType.Start);
				
				if (currentTime >= cont[i].finishTime && prevTime < cont[i].finishTime && cont[i].finishTime != 0)
					DoEvent(cont[i], EventTimeType.Finish);
			}
			else if (cont[i].eventType == 0)
			{
				if (currentTime >= cont[i].eventTime && prevTime < cont[i].eventTime && cont[i].eventTime != 0)
					DoEvent(cont[i]);
			}
		}
	}

	/// <summary>
	/// Fires the events set at exactly 0 when a container list is loaded, since CheckEvents
	/// excludes zero times.
	/// </summary>
	void CheckZeroEvents(List<AnimationEventsContainer> cont)
	{
		for (int i = 0; i < cont.Count; i++)
		{
			if (cont[i].eventType == 1)
			{
				// Both at zero would start and finish at once, so the container is skipped with a
				// warning.
				if (cont[i].startTime == 0 && cont[i].finishTime == 0)
				{
					events.WriteLog("WARNING!!! Start@ and Finish@ in one frame!!");
					continue;
				}
				if (cont[i].startTime == 0)
					DoEvent(cont[i], EventTimeType.Start);
				
				if (cont[i].finishTime == 0)
					DoEvent(cont[i], EventTimeType.Finish);
			}
			else if (cont[i].eventType == 0)
			{
				if (cont[i].eventTime == 0)
					DoEvent(cont[i]);
			}
		}
	}



	/// <summary>
	/// Clip time at the end of the last frame, or -1 right after a container load.
	/// </summary>
	float animPrevTime;

	/// <summary>
	/// The prev* clip fields keep an outgoing clip's state, time and container copy so its events
	/// keep firing until it reaches its length.
	/// </summary>
	float prevAnimPrevTime;
	float prevAnimLength;
	bool prevAnimLastEventsFred = false;
	AnimationState prevAnim;
	/// <summary>
	/// Set when a clip or set ends on its own. The next CurrentSet or StopPlayingSet then keeps the
	/// prev tracking instead of clearing it.
	/// </summary>
	bool shouldSavePrevAnim = false;
	List<AnimationEventsContainer> prevAnimCont = new List<AnimationEventsContainer>();
	
	float prevSetTime = 0;
	float prevSetLength = 0;
	public AnimationSet prevSet;
	List<AnimationEventsContainer> prevSetCont = new List<AnimationEventsContainer>();


	/// <summary>
	/// Must run before CheckAnimationContainer replaces animCont, because it copies the outgoing
	/// clip's containers.
	/// </summary>
	void InitPrevAnim ()
	{
		prevAnimPrevTime = prevAnim.time;
		prevAnimLength = prevAnim.length;
		prevAnimLastEventsFred = false;

		prevAnimCont.Clear();
		prevAnimCont.AddRange(animCont);
	}

	/// <summary>
	/// The set's length is the sum of its clip lengths minus the crossfades between them. Clips of
	/// 1.0 and 0.8 with a crossfade of 0.2 give 1.6. Entry i - 1 of animationCrossfades must exist
	/// for each clip after the first.
	/// </summary>
	void InitPrevSet ()
	{
		prevSetTime = setTime;
		prevSetLength = 0;
		
		for (int i = 0; i < prevSet.animationNames.Count; i++)
		{
			prevSetLength += animComponent[prevSet.animationNames[i]].length;
			
			if (i > 0)
				prevSetLength -= prevSet.animationCrossfades[i-1];
		}

		prevSetCont.Clear();
		prevSetCont.AddRange(setCont);
	}

	void Update () {
		if (isPaused)
			return;
		
		if (animationMode == 1)
		{
			if (isSetStarted)
			{
				float prevTime = setTime;
				
				// prevTime keeps -1 while the set time starts from 0 instead.
				if (setTime < 0)
					setTime = 0;
				
				// Set time advances by the frame time scaled by the set speed and both modifiers.
				setTime += Time.deltaTime * currentSet.animSpeed * SpeedModifyer * SlowMoModifyer;
				
				CheckEvents(setTime, prevTime, setCont);

				if (getCurrentTime != null)
					getCurrentTime(setTime, true);

				if (prevSet != null)
				{
					float prevPrevSetTime = prevSetTime;

					// The previous set advances at the current set's speed and modifiers.
					prevSetTime += Time.deltaTime * currentSet.animSpeed * SpeedModifyer * SlowMoModifyer;
								
					CheckEvents(prevSetTime, prevPrevSetTime, prevSetCont);

					// Once its computed length has passed, the previous set's events stop being
					// checked.
					if (prevSetTime >= prevSetLength)
					{
						prevSet = null;
						prevSetCont.Clear();
					}
				}
			}
		}

		// Clip events are checked only while the component reports playing.
		if (animComponent.isPlaying)
		{
			string animName = animationMode == 1 ? currentName : currentAnimName;

			if (animName != null)
			{
				// The queued duplicate is preferred, because it is the state actually advancing.
				AnimationState anim = dupAnim != null ? dupAnim : animComponent[animName];

				if (anim != null)
				{
					float animTime = anim.time;
					
					CheckEvents(animTime, animPrevTime, animCont);

					if (dupAnim != null)
						animPrevTime = dupAnim.time;
					else if (animComponent[animName] != null)
						animPrevTime = animComponent[animName].time;

					if (!isSetStarted && getCurrentTime != null)
						getCurrentTime(animPrevTime, false);

					if (prevAnim != null)
					{
						CheckEvents (prevAnim.time, prevAnimPrevTime, prevAnimCont);

						if (prevAnim != null)
						{
							// An outgoing clip stops being tracked once its time reaches its
							// length; otherwise its time is kept for the next frame's edge test.
							if (prevAnim.time >= prevAnim.length)
							{
								prevAnim = null;
								prevAnimCont.Clear();
							}
							else
								prevAnimPrevTime = prevAnim.time;
						}
					}
					else if (!prevAnimLastEventsFred)
						CheckEvents (prevAnimLength, prevAnimPrevTime, prevAnimCont);
				}
			}
		}

		#region Set
		if (animationMode == 1)
		{
			if (isSetStarted == false || currentSet == null || currentName == null)
				return;

			if (dupAnim != null)
				curTime = (float)dupAnim.time;
			else
				curTime = (float)animComponent[currentName].time;

			// The last clip, or a set without crossfades, ends the set; otherwise the next clip is
			// checked.
			if (currentClip == currentSet.animationNames.Count - 1 || currentSet.animationCrossfades.Count == 0)
			{
				#region from end animation to idle
				// The set ends when the remaining time is at most endAnimCrossfade or within one
				// frame's step of it. Length 1.2, time 1.0 and endAnimCrossfade 0.25 leave 0.2, so
				// it ends.
				if ((dupAnim != null && ((dupAnim.length - dupAnim.time) <= currentSet.endAnimCrossfade || 
					Mathf.Abs(dupAnim.length - dupAnim.time - currentSet.endAnimCrossfade) < Time.deltaTime * animSpeed)) || 
					(dupAnim == null && ((animComponent[currentName].length - animComponent[currentName].time) <= currentSet.endAnimCrossfade || 
					Mathf.Abs(animComponent[currentName].length - animComponent[currentName].time - currentSet.endAnimCrossfade) < Time.deltaTime * animSpeed)))
				{
					// The ending clip becomes prev so its late events still fire during the fade.
					shouldSavePrevAnim = true;

					if (dupAnim != null)
						prevAnim = dupAnim;
					else
						prevAnim = animComponent[currentName];
					InitPrevAnim ();
				
					if (animationEnded != null)
					{
						// The end crossfade and set are handed over so the next set fades in from
						// them and its events finish.
						prevSetEndCrossfade = currentSet.endAnimCrossfade;
						prevSet = currentSet;
						InitPrevSet ();

						currentSet = null;
						isSetStarted = false;
						
						animationEnded();
					}
					else
					{
						isSetStarted = false;
						
						// Without subscribers, the set falls back to its mode's idle clip and that
						// clip's containers.
						currentName = "0" + currentSet.modeTag + "_idle";
						CheckAnimationContainer();
						
						animComponent.CrossFade(currentName, currentSet.endAnimCrossfade / SpeedModifyer / SlowMoModifyer);
						
						currentSet = null;
					}
				}
				#endregion
			}
			else if ((dupAnim == null && ((animComponent[currentName].length - animComponent[currentName].time) <= currentSet.animationCrossfades[currentClip] || 
					Mathf.Abs(animComponent[currentName].length - animComponent[currentName].time - currentSet.animationCrossfades[currentClip]) < Time.deltaTime * animSpeed)) ||
					(dupAnim != null && ((dupAnim.length - dupAnim.time) <= currentSet.animationCrossfades[currentClip] || 
					Mathf.Abs(dupAnim.length - dupAnim.time - currentSet.animationCrossfades[currentClip]) < Time.deltaTime * animSpeed)))
			{
				// Advances when the current clip's remaining time reaches the crossfade entry for
				// this index, using the same one-frame tolerance as the end check.
				currentClip++;
				shouldSavePrevAnim = true;

				#region from clip to next clip
				bool same = false;
				
				// Consecutive clips with the same name need a queued duplicate, because
				// crossfading to the playing state would not restart it.
				if (currentName == currentSet.animationNames[currentClip])
					same = true;
				
				if (dupAnim != null)
					prevAnim = dupAnim;
				else
					prevAnim = animComponent[currentName];
				InitPrevAnim ();

				if (dupAnim != null)
					prevSetAnim = dupAnim;
				else
					prevSetAnim = animComponent[currentName];

				currentName = currentSet.animationNames[currentClip];
				
				animComponent[currentName].speed = animSpeed * SpeedModifyer * SlowMoModifyer;

				if (!same)
				{
					// Entry currentClip - 1 is the fade between the previous clip and this one;
					// 0.3 s is used when it is missing.
					if (currentSet.animationCrossfades.Count > (currentClip-1) && currentClip != 0)
						animComponent.CrossFade(currentName, currentSet.animationCrossfades[currentClip-1] / SpeedModifyer / SlowMoModifyer);
					else
						animComponent.CrossFade(currentName, 0.3f / SpeedModifyer / SlowMoModifyer);

					dupAnim = null;
				}
				else
				{
					if (currentSet.animationCrossfades.Count > (currentClip-1))
						dupAnim = animComponent.CrossFadeQueued(currentName, currentSet.animationCrossfades[currentClip-1] / SpeedModifyer / SlowMoModifyer, QueueMode.CompleteOthers);
					else
						dupAnim = animComponent.CrossFadeQueued(currentName, 0.3f / SpeedModifyer / SlowMoModifyer, QueueMode.CompleteOthers);

					dupAnim.speed = animSpeed * SpeedModifyer * SlowMoModifyer;
				}
				
				if (animStarted != null)
					animStarted(currentClip);

				if (animChanged != null)
					animChanged(currentName);
				
				CheckAnimationContainer();
				#endregion
			}
		}
		#endregion
		#region Anim
		else
		{
			if (currentAnimName == string.Empty)
				return;
			
			if (dupAnim != null)
				curTime = (float)dupAnim.time;
			else
				curTime = (float)animComponent[currentAnimName].time;

			// Within 0.3 s of the end, a queued next clip, if any, takes over.
			if ((dupAnim != null && (dupAnim.length - dupAnim.time) <= 0.3f) || animComponent[currentAnimName].length - animComponent[currentAnimName].time <= 0.3f)
			{
				if (nextAnimName != string.Empty)
				{
					FinishStartedAnimEvents();
					
					if (currentAnimName == nextAnimName)
					{
						dupAnim = animComponent.CrossFadeQueued(currentAnimName, 0.3f / SpeedModifyer / SlowMoModifyer, QueueMode.CompleteOthers);
						dupAnim.speed = animSpeed * SpeedModifyer * SlowMoModifyer;
					}
					else
					{ 
						dupAnim = null;
						
						currentAnimName = nextAnimName;
						
						animComponent.CrossFade(currentAnimName, 0.3f / SpeedModifyer / SlowMoModifyer);
					}
				
					CheckAnimationContainer();

				}
			}
			
			// A finished clip closes its ranged events, then calls animEnded or falls back to the
			// curMode idle clip.
			if (!animComponent.isPlaying || animComponent[currentAnimName].time >= animComponent[currentAnimName].length)
			{
				FinishStartedAnimEvents();
				
				if (animEnded != null)
					animEnded();
				else
				{
					currentAnimName = "0" + curMode.ToString() + "_idle";
					
					animComponent.CrossFade(currentAnimName, 0.3f / SpeedModifyer / SlowMoModifyer);

					CheckAnimationContainer();
				}
			}
		}
		#endregion
	}
	
	/// <summary>
	/// Closes open events only when a set exists. Prev tracking is kept if a natural hand-over is
	/// pending.
	/// </summary>
	public void StopPlayingSet()
	{
		if (currentSet != null)
			FinishAllEvents();
		
		if (!shouldSavePrevAnim)
		{
			prevAnim = null;
			prevAnimCont.Clear();
			prevSet = null;
			prevSetCont.Clear();
		}
		currentSet = null;

		isSetStarted = false;
	}

	/// <summary>
	/// Clip events close first, then set events.
	/// </summary>
	public void FinishAllEvents()
	{
		FinishStartedAnimEvents();
		FinishStartedSetEvents();
	}
	
	/// <summary>
	/// Switches to mode 2 and plays from the start at the modifiers' speed only, ignoring
	/// animSpeed. Prev tracking is cleared.
	/// </summary>
	public void PlayAnim (string animName)
	{	
		if (currentSet != null || animComponent.isPlaying)
			StopPlayingSet();
		
		FinishStartedSetEvents();
		FinishStartedAnimEvents();
		
		animComponent.Stop();
		currentName = animName;
		animationMode = 2;
		
		currentAnimName = animName;
		CheckAnimationContainer();
		
		animComponent[animName].time = 0;        // Play animation from the beginning
		animComponent[animName].speed = SpeedModifyer * SlowMoModifyer;           // Set default speed
		
		animComponent.Play(animName);       // Play animations
		
		isSetStarted = false;

		prevAnim = null;
		prevAnimCont.Clear();
		prevSet = null;
		prevSetCont.Clear();
	}

	/// <summary>
	/// Like the one-argument form, but with an explicit speed, and it records the idle mode digit.
	/// It stops a set only when the component is playing.
	/// </summary>
	public void PlayAnim (string animName, float speed, int mode)
	{	
		if (animComponent.isPlaying)
			StopPlayingSet();
		
		FinishStartedSetEvents();
		FinishStartedAnimEvents();
		
		animComponent.Stop();

		curMode = mode;
	
		animationMode = 2;
		currentName = animName;
		
		currentAnimName = animName;
		CheckAnimationContainer();
		
		animComponent[animName].time = 0;        // Play animation from the beginning
		animComponent[animName].speed = speed * SpeedModifyer * SlowMoModifyer;           // Set default speed
		
		animComponent.Play(animName);       // Play animations

		prevAnim = null;
		prevAnimCont.Clear();
		prevSet = null;
		prevSetCont.Clear();
	}
	
	/// <summary>
	/// Only 1 or 2 are accepted, and only as a change. Entering mode 1 stops any set; entering mode
	/// 2 closes clip events and clears both mode 2 names.
	/// </summary>
	public void SetAnimMode (int mode)
	{
		if ((mode != 1 && mode != 2) || animationMode == mode)
			return;

		prevAnim = null;
		prevAnimCont.Clear();

		animationMode = mode;

		if (animationMode == 1)
			StopPlayingSet();
		
		if (animationMode == 2)
		{
			FinishStartedAnimEvents();
			currentAnimName = string.Empty;
			nextAnimName = string.Empty;
		}
	}
}
