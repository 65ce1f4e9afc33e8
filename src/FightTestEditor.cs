/*
 * Runs a fight screen between a player and an enemy CharacterLoader and routes gestures, UI
 * buttons, potions and fight commands to the fighters held by GameplayController. SetEnable picks
 * the two loaders and initialises gameplay, then calls Enable directly or once the loading panel
 * hides. Enable waits until both characters are loaded, setting isLoading so that Update retries
 * it each frame. It then plays idle sets, hooks the gesture and block-button callbacks, and
 * rebuilds the ability lists. Outside a live PvP session the methods act on profileFighter and
 * enemyFighter. In one they act on fighter1 and fighter2, and they mirror heals, abilities and
 * blocks to the other peer.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class FightTestEditor : MonoBehaviour
{
	/// <summary>
	/// Static handle for the instance, set in Awake, so the last instance to awake is the one other
	/// code reaches.
	/// </summary>
	public static FightTestEditor runtime;

	public CharacterLoader player;
	public CharacterLoader enemy;

	/// <summary>
	/// Filled from GlobalDataKeeper's selected profile in Enable. Its itemsBought array feeds the
	/// player's ability list, attack choice and CheckItem.
	/// </summary>
	public BaseProfile player_info;
	/// <summary>
	/// Set in Enable only outside a live PvP session; enemy_info_PvP below is set only inside one,
	/// so only one of the two is refreshed per session.
	/// </summary>
	public BaseEnemy enemy_info;
	public BaseProfile enemy_info_PvP;

	public GestureSystemMultitouch gsm;
	public InGameEDITGestureSystem igegs;

	public FightAnimations fa;

	/// <summary>
	/// Both static flags are set back to true on every Enable call.
	/// </summary>
	public static bool needPlayer = true;
	public static bool needEnemy = true;

	public PlayAnimSet player_set;
	public PlayAnimSet enemy_set;

	/// <summary>
	/// Shared animation-set catalogue copied from GlobalDataKeeper in Enable; lookups by set name
	/// in PlaySetPlayer, PlaySetEnemy and the random pickers depend on Enable having succeeded
	/// first.
	/// </summary>
	List<AnimationSet> sets;
	/// <summary>
	/// While true, Update calls Enable every frame until both loaders report isLoaded.
	/// </summary>
	bool isLoading = false;

	public GameObject profileHealth;
	public GameObject enemyHealth;
	public GameObject profileEnergy;
	public GameObject enemyEnergy;
	public GameObject healthBottleButton;
	public GameObject energyBottleButton;
	public GameObject ft_panel;
	public GameObject pauseButton;
	public GameObject continueButton;
	public GameObject bf_continueButton;

	/// <summary>
	/// Mirrors whether this component is enabled, through OnEnable and OnDisable.
	/// </summary>
	public bool isActive = false;

	/// <summary>
	/// Registers the singleton, adopts FightAnimations.runtime when no fa was assigned and points
	/// it back at this instance, and gives GameplayController the gameplay fighters container.
	/// </summary>
	void Awake()
	{		
		runtime = this;
		if (fa == null && FightAnimations.runtime != null)
		{
			fa = FightAnimations.runtime;
			fa.fte = runtime;			
		}
		if (GameplayController.runtime != null && FightersContainer.runtime != null)
		{
			GameplayController.runtime.fighters = FightersContainer.runtime.gamePlay;
		}
		if (MenuControllerEditor.runtime != null && !MenuControllerEditor.runtime.isDeveloper)
		{
		}
	}

	/// <summary>
	/// Must run before the fight: chooses the loaders, calls GameplayController.Init, and only then
	/// triggers Enable, directly or deferred.
	/// </summary>
	public void SetEnable()
	{
		GameplayController.runtime.koef_curLevel = 1f;

		// Outside live PvP the loaders come from the menu controller's play objects; in live PvP
		// they come from fighter2 (enemy) and fighter1 (player).
		if (!GameplayController.runtime.IsPvPAndNotBotSession)
		{
			if (MenuControllerEditor.runtime != null)
			{
				enemy = MenuControllerEditor.runtime.playEnemy_CL.GetComponent<CharacterLoader>();
				player = MenuControllerEditor.runtime.playProfile_CL.GetComponent<CharacterLoader>();
			}
		}
		else
		{
			enemy = GameplayController.runtime.fighters.fighter2.GetComponent<CharacterLoader>();
			player = GameplayController.runtime.fighters.fighter1.GetComponent<CharacterLoader>();
		}

		if (GameplayController.runtime != null)
		{
			GameplayController.runtime.Init();
		}

		if (!GameplayController.runtime.isPvP && FightAnimations.runtime != null)
		{
			FightAnimations.runtime.Enable();
		}

		// With no LevelControllerNew, not in ML mode and not in live PvP, Enable is subscribed to
		// the loading panel's hide event instead of being run now, so setup waits for that event.
		if (LevelControllerNew.runtime == null && !MenuControllerEditor.runtime.isML && !GameplayController.runtime.IsPvPAndNotBotSession)
		{
			GlobalDataKeeper.runtime.loadingPanelBeforeHiding += Enable;
		}
		else
		{
			Enable();
		}
	}

	void OnEnable()
	{
		isActive = true;
	}

	void OnDisable()
	{
		isActive = false;
	}

	/// <summary>
	/// Has two outcomes. If both loaders are loaded it binds all fight data and clears isLoading;
	/// otherwise it sets isLoading so that Update calls it again next frame. The trailing
	/// GameplayController.Enable, tuning and info-panel refreshes run in both cases, so they repeat
	/// on every retry while loading.
	/// </summary>
	public void Enable()
	{	
		needEnemy = true;
		needPlayer = true;

		if (player.isLoaded && enemy.isLoaded)
		{
			sets = GlobalDataKeeper.runtime.animSet;
			player_info = GlobalDataKeeper.runtime.selectedProfile;

			if (!GameplayController.runtime.IsPvPAndNotBotSession)
			{
				enemy_info = enemy.enemy;
			}
			else
			{
				enemy_info_PvP = enemy.profile;
			}

			player_set = player.GetComponentInChildren<PlayAnimSet>();
			enemy_set = enemy.GetComponentInChildren<PlayAnimSet>();

			// Plain assignment replaces any callback already on the delegate instead of adding to
			// it, so repeated Enable calls leave one handler.
			player_set.animationStarted = new PlayAnimSet.AnimationStarted(CheckCurPlayer);
			enemy_set.animationStarted = new PlayAnimSet.AnimationStarted(CheckCurEnemy);

			if (!GameplayController.runtime.IsPvPAndNotBotSession)
			{
				FindRandomAndPlaySetEnemy(AnimTypes.Idle);
			}
			else
			{
				FindRandomAndPlaySetEnemyPvP(AnimTypes.Idle);
			}
			FindRandomAndPlaySetPlayer(AnimTypes.Idle);

			isLoading = false;

			// Prefers the inspector-assigned gesture editor and falls back to its singleton; Block
			// then receives the hold and release of the block button.
			if (igegs != null)
			{
				igegs.buttonEvent = new InGameEDITGestureSystem.ButtonHold(Block);
			}
			else
			{
				InGameEDITGestureSystem.runtime.buttonEvent = new InGameEDITGestureSystem.ButtonHold(Block);
			}
			gsm.gestureRecogniced = new GestureSystemMultitouch.GestureRecogniced(GestureRecogniced);
			gsm.gestureNotRecogniced = new GestureSystemMultitouch.GestureNotRecogniced(GestureNotRecogniced);

			// Cleared before refilling so that a rerun of Enable, for example after Reload, does
			// not duplicate entries. Null slots are skipped, and only items of type 6 contribute
			// their ability.
			abilities.Clear();
			for (int i = 0; i < player_info.itemsBought.Length; i++)
			{
				BaseItem item = player_info.itemsBought[i];
				if (item != null)
				{
					if (item.type == 6)
					{
						abilities.Add(item.ability);
					}
				}
			}

			if (GameplayController.runtime.IsPvPAndNotBotSession)
			{
				// Built only in live PvP from the opponent's bought items;
				// GestureRecognicedEnemyPvP matches incoming group names against this list.
				abilities_enemyPvP.Clear();
				for (int i = 0; i < enemy_info_PvP.itemsBought.Length; i++)
				{
					BaseItem item = enemy_info_PvP.itemsBought[i];
					if (item != null)
					{
						if (item.type == 6)
						{
							abilities_enemyPvP.Add(item.ability);
						}
					}
				}
			}
		}
		else
		{
			isLoading = true;
		}

		if (GameplayController.runtime != null)
		{
			GameplayController.runtime.Enable(false);
		}

		if (!GameplayController.runtime.isPvP && FightTestTuning.runtime != null)
		{
			FightTestTuning.runtime.SetEnable();
		}

		if (ProfileFightInfo.runtime != null)
		{
			ProfileFightInfo.runtime.Enable();
		}
		if (EnemyFightInfo.runtime != null)
		{
			EnemyFightInfo.runtime.Enable();
		}
		if (ProfileInfo.runtime != null)
		{
			ProfileInfo.runtime.UpdateValues();
		}
	}

	/// <summary>
	/// Clears the static current UIToggle and UIButton, then forwards OnClick to the continue
	/// button by SendMessage; DontRequireReceiver means no error is raised if nothing handles it.
	/// </summary>
	public void ClickContinue()
	{
		UIToggle.current = null;
		UIButton.current = null;
		bf_continueButton.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	List<Ability> abilities = new List<Ability>();
	List<Ability> abilities_enemyPvP = new List<Ability>();
	/// <summary>
	/// Handles a gesture recognised for the local player. It searches profileFighter.abilityItems
	/// for the first ability whose gestureGroupName equals groupName, and only that match acts
	/// because of the break. A health ability spends a potion, while any other ability plays its
	/// block or idle variant set.
	/// </summary>
	void GestureRecogniced(string groupName)
	{
		// The profile fighter is created on demand, before the pause and fight-state checks, so
		// that abilityItems can be read below.
		if (GameplayController.runtime.fighters.profileFighter == null)
		{
			GameplayController.runtime.fighters.InitProfileFighter();
		}

		if (GameplayController.runtime != null)
		{
			if (GameplayController.runtime.isFightPaused || !GameplayController.runtime.isFighting || GameplayController.runtime.isFightFinished)
			{
                return;
			}
		}

		bool isAnimSet = false;

		for (int i = 0; i < GameplayController.runtime.fighters.profileFighter.abilityItems.Count; i++)
		{
			Ability ability = GameplayController.runtime.fighters.profileFighter.abilityItems[i].ability;

			if (ability.gestureGroupName == groupName)
			{
				EffectsController.runtime.RecognizedGesture(ability, GestureSystemMultitouch.runtime.m_Vector3List);

				// The variant follows the current block state: while blocking, RandomBlockSet is
				// used, otherwise RandomIdleSet. It is only used in the non-health branch.
				AnimationSet set = player.isBlock ? ability.RandomBlockSet : ability.RandomIdleSet;

				if (ability.isHealth)
				{
					// Comparing the potion count before and after tells whether OnUseHealthPotion
					// really consumed one, since it returns early when not fighting or out of
					// potions. For example, 2 becoming 1 sends the RPC, while 0 stays 0 and sends
					// nothing.
					int potions = player.profile.healthPotions;
					OnUseHealthPotion();
					if (GameplayController.runtime.IsPvPAndNotBotSession && player.profile.healthPotions < potions)
					{
						// In a live PvP session a heal that took a potion is also sent to the other
						// peer, which applies it to its own copy of this fighter through the same RPC name.
						NetworkController.runtime.netView.RPC("OnUseHealthPotion", RPCMode.Others);
					}

					isAnimSet = true;
				}
				else
				{
					// Outside live PvP, the bought item carrying this ability is shown in
					// ProfileFightInfo, and its shop record's usedInFights count goes up by one.
					if (ProfileFightInfo.runtime != null && !GameplayController.runtime.IsPvPAndNotBotSession)
					{
						BaseItem item = player.profile.itemsBought.FirstOrDefault(a => a != null && a.ability == ability);
						if (item != null)
						{
							ProfileFightInfo.runtime.SetItem(item);

							ItemInfo shopItem = GlobalDataKeeper.runtime.selectedProfile.shopInfo.FirstOrDefault(a => a.itemName == item.itemName);
							if (shopItem != null)
							{
								shopItem.usedInFights += 1;
							}
						}
					}

					SetAnimation(set);
					if (GameplayController.runtime.IsPvPAndNotBotSession)
					{
						// The other peer plays the same ability on its copy of this fighter.
						NetworkController.runtime.netView.RPC("GestureRecognicedEnemyPvP", RPCMode.Others, groupName);
					}
				
					isAnimSet = true;
				}

				break;
			}
		}

		// When no ability matched and easy gestures are on, an unmatched gesture still produces a
		// basic attack, forced through shouldStopPrevAttack.
		if (!isAnimSet)
		{
			if (GameplayController.runtime.easyGesturesEnabled)
			{
				GestureNotRecogniced(true);
			}
		}
	}

	/// <summary>
	/// Plays the basic A1 attack for the local player unless it is already in a set that should not
	/// be cut off. Outside PvP that means animType 5 or 6; in live PvP only animType 5 blocks it.
	/// shouldStopPrevAttack overrides the check. For example, with animType 5 and false nothing
	/// plays, and with true A1 restarts.
	/// </summary>
	void GestureNotRecogniced(bool shouldStopPrevAttack)
	{
		if (GameplayController.runtime != null)
		{
			if (GameplayController.runtime.isFightPaused || !GameplayController.runtime.isFighting || GameplayController.runtime.isFightFinished)
			{
				return;
			}
		}

		if (!GameplayController.runtime.IsPvPAndNotBotSession)
		{
			if ((
				GameplayController.runtime.fighters.profileFighter.character.playSet.CurrentSet.animType != 5 && 
				GameplayController.runtime.fighters.profileFighter.character.playSet.CurrentSet.animType != 6
				) || shouldStopPrevAttack)
			{
				FindAndPlay(true, AnimTypes.A1);
			}
		}
		else
		{
			if (GameplayController.runtime.fighters.fighter1.character.playSet.CurrentSet.animType != 5 || shouldStopPrevAttack)
			{
				FindAndPlay(true, AnimTypes.A1);
			}
		}
	}

	// PvP
	public void GestureRecognicedEnemyPvP(string groupName)
	{
		// Applies an ability the other peer reported, on the local copy of the enemy; only the
		// pause flag gates it here.
		if (GameplayController.runtime != null)
		{
			if (GameplayController.runtime.isFightPaused)
			{
				return;
			}
		}

		// Only the first ability whose gestureGroupName matches acts. A health ability heals
		// fighter2, and any other plays the block or idle variant chosen from the enemy's block
		// state.
		for (int i = 0; i < abilities_enemyPvP.Count; i++)
		{
			Ability ability = abilities_enemyPvP[i];

			if (ability.gestureGroupName == groupName)
			{
				AnimationSet set = enemy.isBlock ? ability.RandomBlockSet : ability.RandomIdleSet;

				if (ability.isHealth)
				{
					OnUseHealthPotionEnemyPvP();
				}
				else
				{
					SetAnimationEnemyPvP(set);
				}

				break;
			}
		}
	}

	/// <summary>
	/// Polling point for a deferred or retried Enable; it does nothing once isLoading is cleared.
	/// </summary>
	void Update()
	{
		if (isLoading)
		{
			Enable();
		}
	}

	/// <summary>
	/// Makes the next Update rerun Enable, which re-reads the loaders and rebuilds callbacks and
	/// ability lists.
	/// </summary>
	public void Reload()
	{
		isLoading = true;
	}
	
	/// <summary>
	/// Plays the set whose setName equals the button's GameObject name, assigned directly to
	/// PlayAnimSet rather than through the fighter.
	/// </summary>
	public void PlaySetPlayer(GameObject button)
	{
		if (GameplayController.runtime != null)
		{
			if (GameplayController.runtime.isFightPaused)
			{
				return;
			}
		}

		AnimationSet set = sets.FirstOrDefault(a => a.setName == button.name);
		if (set != null)
		{
			// A set passes if it may start from block while blocking, or from idle while not
			// blocking, or if its animType is neither 5 nor 6. For example, an animType 5 set
			// marked only isFromIdle is rejected while the player blocks.
			if ((set.isFromBlock && player.isBlock) ||
			    (set.isFromIdle && !player.isBlock) ||
			    set.animType != 5 && set.animType != 6)
			{
				if (player_set == null)
				{
					player_set = player.character.GetComponent<PlayAnimSet>();
					player_set.animationStarted = new PlayAnimSet.AnimationStarted(CheckCurPlayer);
				}

				player_set.CurrentSet = set;

				if (fa != null)
				{
					fa.CheckPlayerSet(player_set.CurrentSet.setName);
				}
			}
		}
	}

	/// <summary>
	/// Mirror of PlaySetPlayer for the enemy, using the same name lookup and block-state filter
	/// against enemy.isBlock.
	/// </summary>
	public void PlaySetEnemy(GameObject button)
	{
		if (GameplayController.runtime != null)
		{
			if (GameplayController.runtime.isFightPaused)
			{
				return;
			}
		}

		AnimationSet set = sets.FirstOrDefault(a => a.setName == button.name);
		if (set != null)
		{
			if ((set.isFromBlock && enemy.isBlock) ||
			    (set.isFromIdle && !enemy.isBlock) ||
			    set.animType != 5 && set.animType != 6)
			{
				if (enemy_set == null)
				{
					enemy_set = enemy.character.GetComponent<PlayAnimSet>();
					enemy_set.animationStarted = new PlayAnimSet.AnimationStarted(CheckCurPlayer);
				}

				enemy_set.CurrentSet = set;

				if (fa != null)
				{
					fa.CheckEnemySet(enemy_set.CurrentSet.setName);
				}
			}
		}
	}

	/// <summary>
	/// Handles the test panel's animation buttons. The pressing button comes from UIButton.current,
	/// and its side is the profile when its grandparent or great-grandparent name contains
	/// "profile". Each name check below runs on its own, so one name can trigger more than one.
	/// </summary>
	public void PlayAnimation()
	{
		if (GameplayController.runtime != null)
		{
			if (GameplayController.runtime.isFightPaused)
			{
				return;
			}
		}

		// Both the profile data and the enemy data must exist, otherwise no button acts.
		if (player.profile == null || enemy.enemy == null)
		{
			return;
		}

		GameObject buttonObj = UIButton.current.gameObject;
		bool isProfile;
		if (buttonObj.transform.parent.parent.name.Contains("profile") ||
			buttonObj.transform.parent.parent.parent.name.Contains("profile"))
		{
			isProfile = true;
		}
		else
		{
			isProfile = false;
		}

		if (buttonObj.name.Contains("idle"))
		{
			// The return leaves the whole method, so pressing idle while already out of block
			// skips every later name check too.
			if ((isProfile && !player.isBlock) || (!isProfile && !enemy.isBlock))
				return;

			if (isProfile)
				player.isBlock = false;
			else
				enemy.isBlock = false;

			FindAndPlay(isProfile, AnimTypes.Idle);
		}

		if (buttonObj.name.Contains("block"))
		{
			// Pressing block while already blocking likewise returns from the whole method.
			if ((isProfile && player.isBlock)  || (!isProfile && enemy.isBlock))
				return;

			if (isProfile)
				player.isBlock = true;
			else
				enemy.isBlock = true;

			FindAndPlay(isProfile, AnimTypes.Block);
        }

		if (buttonObj.name.Contains("damaged1I"))
		{
			// The damaged1 variants play only when that side is not blocking, while the damaged2
			// variants play regardless.
			if ((isProfile && !player.isBlock) || (!isProfile && !enemy.isBlock))
			{
				FindAndPlay(isProfile, AnimTypes.Damaged1I);
			}
		}
		if (buttonObj.name.Contains("damaged2I"))
		{
			FindAndPlay(isProfile, AnimTypes.Damaged2I);
		}
		if (buttonObj.name.Contains("damaged1B"))
		{
			if ((isProfile && !player.isBlock) || (!isProfile && !enemy.isBlock))
			{
				FindAndPlay(isProfile, AnimTypes.Damaged1B);
			}
		}
		if (buttonObj.name.Contains("damaged2B"))
		{
			FindAndPlay(isProfile, AnimTypes.Damaged2B);
		}

		if (buttonObj.name.Contains("attack1"))
		{
			FindAndPlay(isProfile, AnimTypes.A1);
		}
		
		if (buttonObj.name.Contains("attack2"))
		{
			FindAndPlay(isProfile, AnimTypes.A2);
		}

		if (buttonObj.name.Contains("win"))
		{
			FindAndPlay(isProfile, AnimTypes.AfterWin);
		}
		
		if (buttonObj.name.Contains("loose1"))
		{
			FindAndPlay(isProfile, AnimTypes.AfterLoose1);
		}
		
		if (buttonObj.name.Contains("loose2"))
		{
			FindAndPlay(isProfile, AnimTypes.AfterLoose2);
		}
		
		if (buttonObj.name.Contains("before"))
		{
			FindAndPlay(isProfile, AnimTypes.Before);
		}
	}

	/// <summary>
	/// Routes a set type to the right fighter: isPlayer selects the profile or fighter1 side, and
	/// the session type selects the fighter pair. It always passes false as PlaySet's second
	/// argument.
	/// </summary>
	public void FindAndPlay(bool isPlayer, AnimTypes type)
	{
		if (isPlayer)
		{
			if (!GameplayController.runtime.IsPvPAndNotBotSession)
			{
				GameplayController.runtime.fighters.profileFighter.PlaySet(type, false);
			}
			else
			{
				GameplayController.runtime.fighters.fighter1.PlaySet(type, false);
			}
		}
		else
		{
			if (!GameplayController.runtime.IsPvPAndNotBotSession)
			{
				GameplayController.runtime.fighters.enemyFighter.PlaySet(type, false);
			}
			else
			{
				GameplayController.runtime.fighters.fighter2.PlaySet(type, false);
			}
		}
	}

	/// <summary>
	/// Picks a random enemy set of the given type. For A1 and A2 it walks the enemy's animSet names
	/// and keeps sets whose modeTag suits the enemy's handedness (2 if two-handed, else 1), that
	/// may start from block when the enemy is blocking, and whose setHave flag at the same index is
	/// set. count rises for every name, so it always equals i.
	/// </summary>
	void FindRandomAndPlaySetEnemy(AnimTypes type)
	{
		List<AnimationSet> setList = new List<AnimationSet>();

		if (type == AnimTypes.A1 || type == AnimTypes.A2)
		{
			int count = 0;
			for (int i = 0; i < enemy.enemy.animSet.Length; i++)
			{
				AnimationSet set = sets.FirstOrDefault(a => a.setName == enemy.enemy.animSet[i] && a.modeTag == (enemy_info.isTwoHanded ? 2 : 1) && (a.isFromBlock || !enemy.isBlock));
				if (set != null)
				if (set.animType == (int)type && enemy.enemy.setHave[count])
				{
					setList.Add(set);
				}
				count++;
			}
		}
		else
		{
			// For types other than A1 and A2, every catalogue set of that type with the matching
			// modeTag qualifies, whatever the enemy owns.
			for (int i = 0; i < sets.Count; i++)
			{
				AnimationSet set = sets[i];
				if (set.animType == (int)type)
				if (set.modeTag == (enemy_info.isTwoHanded ? 2 : 1))
				{
					setList.Add(set);
				}
			}
		}

		// With no candidate the current set is left unchanged.
		if (setList.Count == 0)
		{
			return;
		}

		// Random.Range with integers excludes the upper bound, so with 3 candidates the index is
		// 0, 1 or 2.
		int variant_set = Random.Range(0, setList.Count);
		if (enemy_set == null)
		{
			enemy_set = enemy.character.GetComponent<PlayAnimSet>();
			enemy_set.animationStarted = new PlayAnimSet.AnimationStarted(CheckCurEnemy);
		}
		enemy_set.CurrentSet = setList[variant_set];
		
		if (fa != null)
		{
			fa.CheckEnemySet(enemy_set.CurrentSet.setName);
		}
	}

	/// <summary>
	/// Picks a random player set. A1 and A2 come from the non-health abilities of bought type-6
	/// items, using the block or idle variant for the current block state. Other types come from
	/// catalogue sets with modeTag 1. The chosen set is then reported through CheckItem and fa.
	/// </summary>
	void FindRandomAndPlaySetPlayer(AnimTypes type)
	{
		List<AnimationSet> setList = new List<AnimationSet>();

		if (type == AnimTypes.A1 || type == AnimTypes.A2)
		{
			for (int i = 0; i < player_info.itemsBought.Length; i++)
			{
				BaseItem item = player_info.itemsBought[i];
				if (item == null)
					continue;

				if (item.type == 6)
				{
					if (item.ability != null)
					if (!item.ability.isHealth)
					{
						AnimationSet set = player.isBlock ? item.ability.RandomBlockSet : item.ability.RandomIdleSet;
						if (set != null)
						if (set.animType == (int)type)
						{
							setList.Add(set);
						}
					}
				}
			}
		}
		else
		{
			for (int i = 0; i < sets.Count; i++)
			{
				AnimationSet set = sets[i];
				if (set.animType == (int)type && set.modeTag == 1)
				{
					setList.Add(set);
				}
			}
		}

		if (setList.Count == 0)
		{
			return;
		}

		int variant_set = Random.Range(0, setList.Count);
		if (player_set == null)
		{
			player_set = player.character.GetComponent<PlayAnimSet>();
			player_set.animationStarted = new PlayAnimSet.AnimationStarted(CheckCurPlayer);
		}
		player_set.CurrentSet = setList[variant_set];
		CheckItem(player_set.CurrentSet.setName);
		
		if (fa != null)
		{
			fa.CheckPlayerSet(player_set.CurrentSet.setName);
		}
	}

	// PvP
	void FindRandomAndPlaySetEnemyPvP(AnimTypes type)
	{
		// Same selection as the player picker, over the opponent's bought items and enemy.isBlock.
		// It ends after setting CurrentSet, with no CheckItem or fa report.
		List<AnimationSet> setList = new List<AnimationSet>();

		if (type == AnimTypes.A1 || type == AnimTypes.A2)
		{
			for (int i = 0; i < enemy_info_PvP.itemsBought.Length; i++)
			{
				BaseItem item = enemy_info_PvP.itemsBought[i];
				if (item == null)
					continue;

				if (item.type == 6)
				{
					if (item.ability != null)
					if (!item.ability.isHealth)
					{
						AnimationSet set = enemy.isBlock ? item.ability.RandomBlockSet : item.ability.RandomIdleSet;
						if (set != null)
						if (set.animType == (int)type)
						{
							setList.Add(set);
						}
					}
				}
			}
		}
		else
		{
			for (int i = 0; i < sets.Count; i++)
			{
				AnimationSet set = sets[i];
				if (set.animType == (int)type && set.modeTag == 1)
				{
					setList.Add(set);
				}
			}
		}

		if (setList.Count == 0)
		{
			return;
		}

		int variant_set = Random.Range(0, setList.Count);
		if (enemy_set == null)
		{
			enemy_set = enemy.character.GetComponent<PlayAnimSet>();
			enemy_set.animationStarted = new PlayAnimSet.AnimationStarted(CheckCurPlayer);
		}
		enemy_set.CurrentSet = setList[variant_set];
	}

	/// <summary>
	/// Shows in ProfileFightInfo the first bought type-6 item whose ability's animationSetName
	/// contains setName; the match is by substring, not equality.
	/// </summary>
	public void CheckItem(string setName)
	{
		BaseItem itemBought = player_info.itemsBought.FirstOrDefault(a => a != null && a.ability != null && a.ability.animationSetName.Contains(setName) && a.type == 6);
		if (itemBought != null)
		{
			if (ProfileFightInfo.runtime != null)
			{
				ProfileFightInfo.runtime.SetItem(itemBought);
			}
		}
	}

	void CheckCurPlayer(string setName)
	{
	}

	void CheckCurEnemy(string setName)
	{
	}

	/// <summary>
	/// Проверка на то, нажата ли была кнопка блока (отжалась кнопка во время блока)
	/// </summary>
	bool blockEnded = false;
	/// <summary>
	/// blockEnded is set when Block arrives while the fight is paused; calling this on unpause then
	/// releases the block through Block(false).
	/// </summary>
	public void CheckUnpause()
	{
		if (blockEnded)
		{
			Block(false);
		}
	}

	/// <summary>
	/// Applies the player's block button. While paused it only records blockEnded, whatever isBlock
	/// is. On press it sets isBlock and prevIsBlock and plays Block. On release it clears both
	/// flags and returns to Idle only when the current set's animType is 1, otherwise leaving the
	/// running set alone.
	/// </summary>
	public void Block(bool isBlock)
	{
		if (GameplayController.runtime.isFightPaused)
		{
			blockEnded = true;
			return;
		}

		if (isBlock)
		{
			player.isBlock = true;
			player.prevIsBlock = true;
			FindAndPlay(true, AnimTypes.Block);
		}
		else
		{
			player.isBlock = false;
			player.prevIsBlock = false;
			if (!GameplayController.runtime.IsPvPAndNotBotSession)
			{
				if (GameplayController.runtime.fighters.profileFighter.anim.CurrentSet.animType == 1)
				{
					FindAndPlay(true, AnimTypes.Idle);
				}
			}
			else
			{
				if (GameplayController.runtime.fighters.fighter1.anim.CurrentSet.animType == 1)
				{
					FindAndPlay(true, AnimTypes.Idle);
				}
			}
		}

		// In multiplayer the new state is also sent to the player's FightController unit, as 1 for
		// blocking and 0 for released.
		if (NetworkInitializer.Instance != null)
		if (NetworkInitializer.Instance.isMultiplayer)
		{
            int messageBlock = 0;
			if (isBlock)
			{
				messageBlock = 1;
			}
			else
			{
				messageBlock = 0;
			}
			FightController.instance.PlayerUnit.SetBlock(messageBlock);
		}
	}

	// PvP
	public void BlockEnemyPvP(bool isBlock)
	{
		// Applies the other peer's block state to the fighter2 loader, using the same release rule
		// as Block, where Idle is played only from an animType 1 set.
		CharacterLoader cl = GameplayController.runtime.fighters.fighter2.GetComponent<CharacterLoader>();
		cl.isBlock = isBlock;
		cl.prevIsBlock = isBlock;

		if (isBlock)
		{
			FindAndPlay(false, AnimTypes.Block);
		}
		else
		{
			if (GameplayController.runtime.fighters.fighter2.anim.CurrentSet.animType == 1)
			{
				FindAndPlay(false, AnimTypes.Idle);
			}
		}
	}

	/// <summary>
	/// Устанавливает анимацию для игрока после того как было распознано заклинание входе боя
	/// </summary>
	/// <param name="curSet"></param>
	void SetAnimation(AnimationSet curSet)
	{
		// Plays the set through the fighter's PlaySet, then reports whatever player_set holds as
		// current to FightAnimations. player_set is fetched lazily from the loader's children if
		// Enable did not set it.
		if (player_set == null)
		{
			player_set = player.GetComponentInChildren<PlayAnimSet>();
			player_set.animationStarted = new PlayAnimSet.AnimationStarted(CheckCurPlayer);
		}

		if (!GameplayController.runtime.IsPvPAndNotBotSession)
		{
			GameplayController.runtime.fighters.profileFighter.PlaySet(curSet, false);
		}
		else
		{
			GameplayController.runtime.fighters.fighter1.PlaySet(curSet, false);
		}

		if (fa != null)
		{
			fa.CheckPlayerSet(player_set.CurrentSet.setName);
		}
	}

	// PvP
	public void SetAnimationEnemyPvP(AnimationSet curSet)
	{
		// Enemy counterpart of SetAnimation for live PvP; it always plays on fighter2.
		if (enemy_set == null)
		{
			enemy_set = enemy.GetComponentInChildren<PlayAnimSet>();
			enemy_set.animationStarted = new PlayAnimSet.AnimationStarted(CheckCurPlayer);
		}

		GameplayController.runtime.fighters.fighter2.PlaySet(curSet, false);

		if (fa != null)
		{
			fa.CheckEnemySet(enemy_set.CurrentSet.setName);
		}
	}

	/// <summary>
	/// Tears the fight down in order: it stops the fight, deletes both characters, disables
	/// gameplay, and only then asks Unity to unload unused assets.
	/// </summary>
	public void Back()
	{
		GameplayController.runtime.fighters.StopFight();

		player.DeleteCharacter(true);
		enemy.DeleteCharacter(true);

		if (GameplayController.runtime != null)
		{
			GameplayController.runtime.Disable();
		}

		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Heals the local player by healthPotionValue, capped at 100. For example, 85 plus 30 gives
	/// 115, which is clamped to 100. It then refreshes the health bar and spends one potion. In
	/// menu-started games it counts the bottle on the level's progress element and on each parent
	/// up the chain.
	/// </summary>
	public void OnUseHealthPotion()
	{
		if (!GameplayController.runtime.isFighting)
			return;
		
		if (player.profile.healthPotions <= 0)
			return;
		
		if (!GameplayController.runtime.IsPvPAndNotBotSession)
		{
			GameplayController.runtime.fighters.profileFighter.curHealth += GameplayController.runtime.healthPotionValue;
			if (GameplayController.runtime.fighters.profileFighter.curHealth > 100f)
			{
				GameplayController.runtime.fighters.profileFighter.curHealth = 100f;
			}
		}
		else
		{
			GameplayController.runtime.fighters.fighter1.curHealth += GameplayController.runtime.healthPotionValue;
			if (GameplayController.runtime.fighters.fighter1.curHealth > 100f)
			{
				GameplayController.runtime.fighters.fighter1.curHealth = 100f;
			}
		}

		GameplayController.runtime.gpInterface.gpoi.SetHealth();

		player.profile.healthPotions--;

		if (GlobalDataKeeper.runtime.gameStartedFromMenu)
		{
			if (ML_SavedInfoHelper.runtime.level != null)
			{
				BaseProgressElement pe = GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(ML_SavedInfoHelper.runtime.level.id);
				while (pe != null)
				{
					pe.lastFightStats.usedLifeBottles++;

					pe = pe.parent;
				}
			}
		}

		// The shop's profile panel is refreshed when a shop exists, and the fight screen's
		// ProfileInfo when it exists, so the new potion count shows in either place.
		if (ShopEditor.runtime != null)
		{
			ShopEditor.runtime.profileInfo.Enable();
		}
		// The fight screen's own counts (a fight scene has no shop).
		if (ProfileInfo.runtime != null)
		{
			ProfileInfo.runtime.UpdateValues();
		}
	}

	// PvP
	public void OnUseHealthPotionEnemyPvP()
	{
		if (!GameplayController.runtime.isFighting)
			return;

		// The sending side checked and took its own potion; only the heal is applied here.
		GameplayController.runtime.fighters.fighter2.curHealth += GameplayController.runtime.healthPotionValue;
		// Same cap of 100 as the local heal; for example, 90 plus 20 ends at 100.
		if (GameplayController.runtime.fighters.fighter2.curHealth > 100f)
		{
			GameplayController.runtime.fighters.fighter2.curHealth = 100f;
		}
		
		GameplayController.runtime.gpInterface.gpoi.SetHealth();
	}

	/// <summary>
	/// Mirrors OnUseHealthPotion for energy, with energyPotionValue, a cap of 100 and the
	/// usedEnergyBottles statistic. It has no PvP branch and always targets profileFighter.
	/// </summary>
	public void OnUseEnergyPotion()
	{
		if (!GameplayController.runtime.isFighting)
			return;

		if (player.profile.energyPotions <= 0)
			return;

		GameplayController.runtime.fighters.profileFighter.curEnergy += GameplayController.runtime.energyPotionValue;
		if (GameplayController.runtime.fighters.profileFighter.curEnergy > 100f)
		{
			GameplayController.runtime.fighters.profileFighter.curEnergy = 100f;
		}
		
		GameplayController.runtime.gpInterface.gpoi.SetEnergy();
		
		player.profile.energyPotions--;

		if (GlobalDataKeeper.runtime.gameStartedFromMenu)
		{
			if (ML_SavedInfoHelper.runtime.level != null)
			{
				BaseProgressElement pe = GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(ML_SavedInfoHelper.runtime.level.id);
				while (pe != null)
				{
					pe.lastFightStats.usedEnergyBottles++;
					
					pe = pe.parent;
				}
			}
		}

		if (ShopEditor.runtime != null)
		{
			ShopEditor.runtime.profileInfo.Enable();
		}
		// The fight screen's own counts (a fight scene has no shop).
		if (ProfileInfo.runtime != null)
		{
			ProfileInfo.runtime.UpdateValues();
		}
	}

	/// <summary>
	/// Starts the pre-fight sequence: PrepareToFight, the UI countdown, and a fence respawn when a
	/// menu scene controller exists. A call made while the fight is already preparing does nothing.
	/// </summary>
	public void StartGP()
	{
		if (GameplayController.runtime != null)
		{
			if (GameplayController.runtime.isFightPreparing)
			{
				return;
			}

			GameplayController.runtime.PrepareToFight();

			UIFightCanvasController.instance.StartCountDown();

			if (MenuSceneController.runtime != null)
			{
				MenuSceneController.runtime.RespawnFence();
			}
		}
	}

	// PvP
	public void StartGPFight()
	{
		GameplayController.runtime.fighters.fighter1.StopFight();
		GameplayController.runtime.fighters.fighter2.StopFight();

		GameplayController.runtime.isFightPaused = false;
		GameplayController.runtime.StartFight();
	}

	/// <summary>
	/// Aborts the fight. It forces the fight toggle on, stops the fight and sets the panel toggle.
	/// In menu-started games it records an exit for the profile and, through the progress chain, on
	/// the level element and each parent, marking it "EXIT" and recomputing averages.
	/// </summary>
	public void StopGP()
	{
		if (LevelControllerNew.runtime != null)
		{
		}

		if (GameplayController.runtime != null)
		{
			if (!GameplayController.runtime.gpInterface.ft_fight.value)
			{
				GameplayController.runtime.gpInterface.ft_fight.value = true;
			}

			GameplayController.runtime.StopFight();
			GameplayController.runtime.gpInterface.bf_panelToggle.value = true;

			if (GlobalDataKeeper.runtime.gameStartedFromMenu)
			{
				GlobalDataKeeper.runtime.selectedProfile.gameProgress.exitFightsCount++;
				if (ML_SavedInfoHelper.runtime.level != null)
				{
					BaseProgressElement pe = GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(ML_SavedInfoHelper.runtime.level.id);
					while (pe != null)
					{
						pe.stats.exits++;
						pe.lastFightStats.fightStatus = "EXIT";
						pe.CheckAverage();

						pe = pe.parent;
					}
				}

				// Every worn item, and then every bought type-6 item, that has a shop record gets
				// its looseAndInterruptedFights count raised by one.
				for (int i = 0; i < GlobalDataKeeper.runtime.selectedProfile.itemsWeared.Length; i++)
				{
					ItemInfo itemShop = GlobalDataKeeper.runtime.selectedProfile.shopInfo.FirstOrDefault(a => a.itemName == GlobalDataKeeper.runtime.selectedProfile.itemsWeared[i].itemName);
					if (itemShop != null)
					{
						itemShop.looseAndInterruptedFights += 1;
					}
				}

				for (int i = 0; i < GlobalDataKeeper.runtime.selectedProfile.itemsBought.Length; i++)
				{
					if (GlobalDataKeeper.runtime.selectedProfile.itemsBought[i] != null && GlobalDataKeeper.runtime.selectedProfile.itemsBought[i].type == 6)
					{
						ItemInfo itemShop = GlobalDataKeeper.runtime.selectedProfile.shopInfo.FirstOrDefault(a => a.itemName == GlobalDataKeeper.runtime.selectedProfile.itemsBought[i].itemName);
						if (itemShop != null)
						{
							itemShop.looseAndInterruptedFights += 1;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Пауза
	/// </summary>
	public void PauseGP()
	{		
		// Sets AudioControllerHelper.blockStuff, makes sure the fight toggle is on, then pauses
		// through GameplayController.
		if (GameplayController.runtime != null)
		{
			AudioControllerHelper.blockStuff = true;

			if (!GameplayController.runtime.gpInterface.ft_fight.value)
			{
				GameplayController.runtime.gpInterface.ft_fight.value = true;
			}
			GameplayController.runtime.PauseFight();
		}
	}

	/// <summary>
	/// Поражение
	/// </summary>
	public void Loose()
	{
		// Forces a defeat by unpausing, setting isEndForced and zeroing the profile fighter's
		// health; the outcome itself is left to GameplayController.
		if (GameplayController.runtime != null)
		{
			GameplayController.runtime.isFightPaused = false;
			
			if (GameplayController.runtime.isFightPreparing)
			{
			}
			
			if (!GameplayController.runtime.gpInterface.ft_fight.value)
			{
				GameplayController.runtime.gpInterface.ft_fight.value = true;
			}
			GameplayController.runtime.isEndForced = true;

			GameplayController.runtime.fighters.profileFighter.curHealth = 0;
		}
	}

	/// <summary>
	/// Win
	/// </summary>
	public void Win()
	{
		// Forces a victory the same way, by zeroing the enemy fighter's health with isEndForced
		// set.
		if (GameplayController.runtime != null)
		{
			GameplayController.runtime.isFightPaused = false;
			
			if (GameplayController.runtime.isFightPreparing)
			{
			}
			
			if (!GameplayController.runtime.gpInterface.ft_fight.value)
			{
				GameplayController.runtime.gpInterface.ft_fight.value = true;
			}
			GameplayController.runtime.isEndForced = true;

			GameplayController.runtime.fighters.enemyFighter.curHealth = 0;
		}
	}

	/// <summary>
	/// Second Win
	/// </summary>
	public void SecondWin()
	{
		// Like Win, but it also sets isCurrentLevelPassed before zeroing the enemy's health.
		if (GameplayController.runtime != null)
		{
			GameplayController.runtime.isFightPaused = false;
			
			if (GameplayController.runtime.isFightPreparing)
			{
			}
			
			if (!GameplayController.runtime.gpInterface.ft_fight.value)
			{
				GameplayController.runtime.gpInterface.ft_fight.value = true;
			}

			GameplayController.runtime.isEndForced = true;
			GameplayController.runtime.isCurrentLevelPassed = true;

			GameplayController.runtime.fighters.enemyFighter.curHealth = 0;
		}
	}

	public void OnChangeEnemyHealth()
	{
	}

	public void OnChangeProfileHealth()
	{
	}
	
	public void OnChangeEnemyEnergy()
	{
		// Writes back only while a touch is driving the bar, so value changes made from code do
		// not loop back. The bar's 0 to 1 value is scaled to energy, so 0.4 becomes 40.
		if (UICamera.currentTouch != null && UICamera.currentTouch.current != null && GameplayController.runtime.fighters.enemyFighter != null)
		{
			GameplayController.runtime.fighters.enemyFighter.curEnergy = UIProgressBar.current.value * 100f;
		}
	}
	
	public void OnChangeProfileEnergy()
	{
		// Profile counterpart: a touched bar at 0.75 sets the profile fighter's energy to 75.
		if (UICamera.currentTouch != null && UICamera.currentTouch.current != null && GameplayController.runtime.fighters.profileFighter != null)
		{
			GameplayController.runtime.fighters.profileFighter.curEnergy = UIProgressBar.current.value * 100f;
		}
	}

	/// <summary>
	/// Resets both live fighters to the Idle state and idle set, then clears the recover toggle and
	/// the wasRecovered flag.
	/// </summary>
	public void SetBF()
	{
		GameplayController.runtime.fighters.fighter1.SetState(CharState.Idle);
		GameplayController.runtime.fighters.fighter2.SetState(CharState.Idle);
		GameplayController.runtime.fighters.fighter1.PlaySet(AnimTypes.Idle, false);
		GameplayController.runtime.fighters.fighter2.PlaySet(AnimTypes.Idle, false);

		GameplayController.runtime.gpInterface.eof_recoverToggle.value = false;
		GameplayController.runtime.wasRecovered = false;
	}
}
