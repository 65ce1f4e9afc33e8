/*
 * Relays animation events to gameplay systems through delegate fields that other code assigns, so
 * each public method is a thin dispatcher. A method checks that its delegate is set, turns the
 * event's EventTimeType into the argument the listener expects, and reads any extra values from
 * the Actions entry at actionNum in the container. Most dispatchers then pass the container to
 * LOG, which prints nothing unless fight-test logging is enabled. A delegate left unassigned is
 * skipped silently, though the call is usually still logged.
 */
using UnityEngine;

public class AnimationEvents
{
	public delegate void ControllerDelegate(GameObject obj);
	public delegate void ControllerDelegateWithCont(GameObject obj, AnimationEventsContainer cont);
	public delegate void ControllerDelegateWithContAndNum(GameObject obj, AnimationEventsContainer cont,int actionNum);
	public delegate void ControllerDelegateBool(GameObject obj, bool isTrue);
	public delegate void ControllerDelegateRestrict(GameObject obj, RestrictTypes type, bool isRestricted);
	public delegate void ControllerDelegateSFX(GameObject obj, string soundGroupName);
	public delegate void ControllerDelegateShake3DCommand(float amplitude, float frequency, float length);
	public delegate void ControllerDelegateShake3DRange(GameObject obj, float amplitude, float frequency, float length, bool isStart);
	public delegate void ControllerDelegateBoolFloat(GameObject obj, bool isTrue, float value);
	public delegate void ControllerDelegateBoolFloatColor(GameObject obj, bool isTrue, float value, Color color);
	public delegate void ControllerDelegateFloat(float value);
	public delegate void ControllerDelegateFloatColor(float value, Color color);
	public delegate void ControllerDelegateStartAt(GameObject obj, AnimationSet set);
	public delegate void ControllerDelegateLog(AnimationEventsContainer cont, GameObject obj);
	
	
	/// <summary>
	/// Every hook below starts null and is invoked only after a null check, so a listener can
	/// subscribe to any subset of them.
	/// </summary>
	public ControllerDelegateBool			setBlock;
	public ControllerDelegateBool			setAttack;
	public ControllerDelegate				setIdle;
	public ControllerDelegate	playInputBlockState;
	public ControllerDelegate				doDamage;
	public ControllerDelegate				doDamageN;
	public ControllerDelegate				calcDamage;
	public ControllerDelegate				updateLifebar;
	public ControllerDelegateWithContAndNum	opponentDamaged;
	public ControllerDelegate				forceD1ToD2;
	public ControllerDelegateBool			opForceD1ToD2;
	public ControllerDelegateBoolFloat		slowMotion;
	public ControllerDelegate				doMHAction;
	public ControllerDelegate				doMHAttack;
	public ControllerDelegate				doMHBlock;
	public ControllerDelegate				doMHReaction;
	public ControllerDelegateWithContAndNum	startAttackReaction;
	public ControllerDelegate	sfxAttack;
	public ControllerDelegate	sfxSwordAttack;
	public ControllerDelegate	sfxWhoosh;
	public ControllerDelegate	sfxDamage;
	public ControllerDelegate	retToPrevState;
	public ControllerDelegateBool			aiForce;
	public ControllerDelegateSFX			sfxOther;
	
	
	public ControllerDelegateRestrict			setRestrict;
	
	public ControllerDelegateStartAt	startAt;
	
	public ControllerDelegateShake3DCommand shake3DCameraCommand;
	public ControllerDelegateShake3DRange shake3DCameraRange;
	public ControllerDelegateBoolFloatColor flashRange;
	public ControllerDelegateFloatColor	flashCommand;
	
	public ControllerDelegateBool			startBloodEffect;
	public ControllerDelegateBool			startHitEffect;
	
	public ControllerDelegateLog			log;
		
	
	
	/// <summary>
	/// The nested ifs mean the time-type branches run only when setBlock is assigned: None forwards
	/// cont.switchTo, Start forwards true, Finish forwards false. The log is written in every case.
	/// </summary>
	public void SetBlock(AnimationEventsContainer cont,GameObject obj, EventTimeType type = EventTimeType.None)
	{
		if (setBlock != null)
		if (type == EventTimeType.None) setBlock (obj, cont.switchTo);
		else if (type == EventTimeType.Start) setBlock (obj, true);
		else if (type == EventTimeType.Finish) setBlock (obj, false);
		
		
		LOG(cont,obj, type);
	}
	public void SetAttack(AnimationEventsContainer cont, GameObject obj, EventTimeType type = EventTimeType.None)
	{
		if (setAttack != null)
		if (type == EventTimeType.None) setAttack (obj, cont.switchTo);
		else if (type == EventTimeType.Start) setAttack (obj, true);
		else if (type == EventTimeType.Finish) setAttack (obj, false);
		
		LOG(cont,obj, type);
	}
	/// <summary>
	/// A Finish event calls retToPrevState rather than setIdle, but only when setIdle is also
	/// assigned, because the outer null check covers every branch. The log is written without the
	/// time type.
	/// </summary>
	public void SetIdle(AnimationEventsContainer cont,GameObject obj, EventTimeType type = EventTimeType.None)
	{
		if (setIdle != null)
		if (type == EventTimeType.None) setIdle (obj);
		else if (type == EventTimeType.Start) setIdle (obj);
		else if (type == EventTimeType.Finish && retToPrevState != null) retToPrevState (obj);
		
		LOG(cont,obj);
	}
	
	/// <summary>
	/// Unlike most dispatchers here, this one writes no log entry.
	/// </summary>
	public void PlayInputBlockState(AnimationEventsContainer cont, GameObject obj){
		if (playInputBlockState != null) playInputBlockState (obj);
	}
	
	public void DamageDo(AnimationEventsContainer cont,GameObject obj)
	{
		
		if (doDamage != null) doDamage (obj);
		
		LOG(cont,obj);
	}
	
	public void DamageDoN(AnimationEventsContainer cont,GameObject obj)
	{
		
		if (doDamageN != null) doDamageN (obj);
		
		LOG(cont,obj);
	}
	
	public void  DamageCalc(AnimationEventsContainer cont,GameObject obj)
	{
		
		if (calcDamage != null) calcDamage (obj);
		
		LOG(cont,obj);
	}
	public void UpdateLifebar(AnimationEventsContainer cont, GameObject obj)
	{
		if (updateLifebar != null) updateLifebar (obj);
		
		LOG(cont,obj);
	}
	public void OpponentDamaged( AnimationEventsContainer cont, GameObject obj, int actionNum)
	{
		
		if (opponentDamaged != null) opponentDamaged (obj, cont, actionNum);
		
		LOG(cont,obj);
	}
	public void ForceD1ToD2(AnimationEventsContainer cont, GameObject obj)
	{
		
		if (forceD1ToD2 != null) forceD1ToD2 (obj);
		
		LOG(cont,obj);
	}
	/// <summary>
	/// This follows the same None/Start/Finish mapping as SetBlock but writes no log entry.
	/// </summary>
	public void OpForceD2(AnimationEventsContainer cont, GameObject obj, EventTimeType type = EventTimeType.None)
	{
		if (opForceD1ToD2 != null)
		if (type == EventTimeType.None) opForceD1ToD2 (obj, cont.switchTo);
		else if (type == EventTimeType.Start) opForceD1ToD2 (obj, true);
		else if (type == EventTimeType.Finish) opForceD1ToD2 (obj, false);
	}
	
	/// <summary>
	/// Slow motion is ignored in the BotDuel, MultiplayerDuel and LANDuel modes. Start passes the
	/// action's floatParam1 as the value, Finish passes 0, and None triggers nothing.
	/// </summary>
	public void SlowMotion(AnimationEventsContainer cont,GameObject obj, int actionNum, EventTimeType type = EventTimeType.None)
	{
		if (GameplayController.runtime.CurrentGameMode != GameplayController.GameMode.BotDuel &&
			GameplayController.runtime.CurrentGameMode != GameplayController.GameMode.MultiplayerDuel &&
			GameplayController.runtime.CurrentGameMode != GameplayController.GameMode.LANDuel) {
		
			if (slowMotion != null)
			if (type == EventTimeType.Start) slowMotion (obj, true, cont.actions[actionNum].floatParam1);
			else if (type == EventTimeType.Finish) slowMotion (obj, false, 0.0f);
		}
	}
	
	public void RestrictControlAll(AnimationEventsContainer cont,GameObject obj, EventTimeType type = EventTimeType.None)
	{
		Restrict(cont,obj,type, RestrictTypes.All);
		LOG(cont,obj,type);
	}
	
	public void RestrictControlA(AnimationEventsContainer cont,GameObject obj, EventTimeType type = EventTimeType.None)
	{
		Restrict(cont,obj,type, RestrictTypes.A);
		LOG(cont,obj,type);
	}
	
	
	public void RestrictControlB(AnimationEventsContainer cont,GameObject obj, EventTimeType type = EventTimeType.None)
	{
		Restrict(cont,obj,type, RestrictTypes.B);
		LOG(cont,obj,type);
	}
	
	/// <summary>
	/// Shared by the three RestrictControl wrappers, which differ only in the RestrictTypes value.
	/// Start restricts, Finish releases, and None forwards cont.switchTo. The wrappers do the
	/// logging.
	/// </summary>
	public void Restrict(AnimationEventsContainer cont,GameObject obj, EventTimeType type, RestrictTypes restrictType)
	{
		if (setRestrict != null)
		switch(type){
			case EventTimeType.Start:	setRestrict(obj,restrictType,true);break;
			case EventTimeType.Finish:	setRestrict(obj,restrictType,false);	break;
			case EventTimeType.None:	setRestrict(obj,restrictType,cont.switchTo);break;
		}

	}
	
	/// <summary>
	/// None fires a one-shot shake with floatParam1, floatParam2 and floatParam3 as amplitude,
	/// frequency and length. Start passes the range length finishTime minus startTime (startTime
	/// 0.2 and finishTime 0.8 give 0.6) with isStart true. Finish sends length 0 with isStart
	/// false.
	/// </summary>
	public void Camera3DShake(AnimationEventsContainer cont, GameObject obj, int actionNum, EventTimeType type = EventTimeType.None)
	{
		switch(type){
			case EventTimeType.None:
				if (shake3DCameraCommand != null)
					shake3DCameraCommand(cont.actions[actionNum].floatParam1,cont.actions[actionNum].floatParam2,cont.actions[actionNum].floatParam3);
				break;
			case EventTimeType.Start:
				if (shake3DCameraRange != null)
					shake3DCameraRange(obj,cont.actions[actionNum].floatParam1,cont.actions[actionNum].floatParam2,(cont.finishTime-cont.startTime),true);
				break;
			case EventTimeType.Finish:
				if (shake3DCameraRange != null)
					shake3DCameraRange(obj,cont.actions[actionNum].floatParam1,cont.actions[actionNum].floatParam2,0,false);
				break;
		}	
	}
	
	/// <summary>
	/// None flashes once with floatParam1 and the action's color. Start covers the range duration
	/// finishTime minus startTime. Finish turns the flash off and passes white as a placeholder
	/// colour.
	/// </summary>
	public void Camera3DFlash(AnimationEventsContainer cont, GameObject obj, int actionNum, EventTimeType type = EventTimeType.None)
	{
		switch(type){
			case EventTimeType.None:
				if (flashCommand != null)
					flashCommand(cont.actions[actionNum].floatParam1,cont.actions[actionNum].color);
				break;
			case EventTimeType.Start:
				if (flashRange != null)
					flashRange(obj,true,(cont.finishTime-cont.startTime),cont.actions[actionNum].color);
				break;
			case EventTimeType.Finish:
				if (flashRange != null)
					flashRange(obj,false,0,Color.white);
				break;
		}	
	}
	
	
	/// <summary>
	/// The action's self flag is forwarded as the bool argument.
	/// </summary>
	public void BloodEffect(AnimationEventsContainer cont, GameObject obj, int actionNum)
	{
		
		if (startBloodEffect != null) startBloodEffect (obj, cont.actions[actionNum].self);
		
		LOG(cont,obj);
	}
	/// <summary>
	/// Unlike BloodEffect, this writes no log entry.
	/// </summary>
	public void HitEffect(AnimationEventsContainer cont, GameObject obj, int actionNum)
	{
		
		if (startHitEffect != null) startHitEffect (obj, cont.actions[actionNum].self);
	}
	
	public void StartAttackReaction(AnimationEventsContainer cont, GameObject obj, int actionNum)
	{
		
		if (startAttackReaction != null) startAttackReaction (obj, cont, actionNum);
		
		LOG(cont,obj);
	}
	
	public void DoMHAction(AnimationEventsContainer cont, GameObject obj)
	{
		if (doMHAction != null) doMHAction(obj);
		
		LOG(cont,obj);
	}
	public void DoMHAttack(AnimationEventsContainer cont, GameObject obj)
	{
		if (doMHAttack != null) doMHAttack(obj);
		
		LOG(cont,obj);
	}
	public void DoMHBlock(AnimationEventsContainer cont, GameObject obj)
	{
		if (doMHBlock != null) doMHBlock(obj);
		
		LOG(cont,obj);
	}
	public void DoMHReaction(AnimationEventsContainer cont, GameObject obj)
	{
		if (doMHReaction != null) doMHReaction(obj);
		
		LOG(cont,obj);
	}
	
	/// <summary>
	/// This calls EffectsController directly instead of going through a delegate. A None event
	/// changes nothing but is still logged.
	/// </summary>
	public void DoVFXSword(AnimationEventsContainer cont, GameObject obj, EventTimeType type)
	{
		if (type == EventTimeType.Start) EffectsController.runtime.EnableSwordTrail(obj, true);
		else if (type == EventTimeType.Finish) EffectsController.runtime.EnableSwordTrail(obj, false);
		LOG(cont,obj,type);
	}
	
	public void SFX_SwordAttack(AnimationEventsContainer cont, GameObject obj)
	{
		if (sfxSwordAttack != null) sfxSwordAttack(obj);
		LOG(cont,obj);
	}
	
	public void SFX_Attack(AnimationEventsContainer cont, GameObject obj)
	{
		if (sfxAttack != null) sfxAttack(obj);
		LOG(cont,obj);
	}
	
	public void SFX_SwordWhoosh(AnimationEventsContainer cont, GameObject obj)
	{
		if (sfxWhoosh != null) sfxWhoosh(obj);
		LOG(cont,obj);

	}
	
	public void SFX_Damage(AnimationEventsContainer cont, GameObject obj)
	{
		if (sfxDamage != null) sfxDamage(obj);
		LOG(cont,obj);

	}
	
	/// <summary>
	/// The parameter order here is (cont, actionNum, obj), unlike the other dispatchers. The
	/// action's param string is passed as the sound group name.
	/// </summary>
	public void SFX_Other(AnimationEventsContainer cont, int actionNum, GameObject obj)
	{
		if (sfxOther != null) sfxOther(obj,cont.actions[actionNum].param);
		LOG(cont,obj);

	}
	
	
	public void ReturnToPrevState(AnimationEventsContainer cont, GameObject obj)
	{
		if (retToPrevState != null) retToPrevState(obj);
		LOG(cont,obj);
		
	}
	
	/// <summary>
	/// Only Start (true) and Finish (false) reach aiForce. None is logged but does nothing.
	/// </summary>
	public void AIForce(AnimationEventsContainer cont, GameObject obj, EventTimeType type = EventTimeType.None)
	{
		
		if (aiForce != null)
		if (type == EventTimeType.Start) aiForce (obj, true);
		else if (type == EventTimeType.Finish) aiForce (obj, false);
		
		
		LOG(cont,obj, type);
	}
	

	/// <summary>
	/// This takes no container and writes no log entry.
	/// </summary>
	public void StartAt(GameObject obj, AnimationSet set){
		if (startAt != null) startAt(obj,set);
		
	}
	
	/// <summary>
	/// Returns at once unless FightTestTuning.runtime exists and isLogWorks is set. obj must carry
	/// a CharacterLoader, and a Fighter whenever action types 3 or 4 appear.
	/// </summary>
	private void LOG(AnimationEventsContainer cont,  GameObject obj, EventTimeType timeType = EventTimeType.None)
	{
		
		if (FightTestTuning.runtime == null || !FightTestTuning.runtime.isLogWorks) return;
		
		// The time type is appended only for eventType 1 (time ranges), because other events have
		// no start or finish.
		string str = "GPMM receive " + obj.GetComponent<CharacterLoader>().characterName + " " + ((EventTypes)cont.eventType) + " event" + (cont.eventType == 1 ? "("+timeType+")" : "") + ": \n";
		bool isDamage = false;
		bool isCalcLogged = false;
		
		// For eventType 0, actions typed 3 and 4 are labelled with the opponent's side and set
		// flags for the extra lines below. Every other action is labelled with obj's own side.
		// Actions in a time-range event are named as EventOperatingRange values instead.
		for (int i = 0; i < cont.actions.Length; i++){
			
			if (cont.eventType == 0){
				if (cont.actions[i].actionType == 3) {
					isCalcLogged = true;
					str += ((EventCommands)cont.actions[i].actionType)+ " for "+ ((obj.GetComponent<Fighter>().opponent.GetComponent<CharacterLoader>().isEnemy) ? "Enemy\n" : "Profile\n");
						}
				
				else if (cont.actions[i].actionType == 4) {
					isDamage = true;
					str += ((EventCommands)cont.actions[i].actionType)+ " for "+ ((obj.GetComponent<Fighter>().opponent.GetComponent<CharacterLoader>().isEnemy) ? "Enemy\n" : "Profile\n");
						}
				else str += ((EventCommands)cont.actions[i].actionType) + " for "+ ((obj.GetComponent<CharacterLoader>().isEnemy) ? "Enemy\n" : "Profile\n");
			}
			
			else if (cont.eventType == 1){
				str += (EventOperatingRange)cont.actions[i].actionType + " for "+ ((obj.GetComponent<CharacterLoader>().isEnemy) ? "Enemy\n" : "Profile\n");
			}
			
			
		}
		
		
		// Both fighters' states are appended whatever the event was, which needs
		// GameplayController.runtime.fighters to be set.
		str += "Profile State: "+GameplayController.runtime.fighters.profileFighter.State + "\n";
		str += "Enemy State: "+GameplayController.runtime.fighters.enemyFighter.State + "\n";
		
		if (isCalcLogged) str += "Calculated damage: "+ (obj.GetComponent<Fighter>().opponent.curDamage)+ "\n";
		
		// Health before the hit is rebuilt by adding the damage back: curHealth 70 and curDamage
		// 10 print "Before damage: 80" and "Now damage: 70".
		if (isDamage) {
			str += "Before damage: "+ (obj.GetComponent<Fighter>().opponent.curHealth+obj.GetComponent<Fighter>().opponent.curDamage) + "\n";
			str += "Now damage: "+ (obj.GetComponent<Fighter>().opponent.curHealth) + "\n";
			
		}
		
		
		WriteLog(str);
	}
	
	/// <summary>
	/// Always writes to the gameplay log, and also to the event editor's log when that editor and
	/// its debug object exist.
	/// </summary>
	public void WriteLog(string logStr)
	{
		
		GameplayController.runtime.Log(logStr);
		
		if ((AnimationEventsEditor.runtime != null) && 
		    (AnimationEventsEditor.runtime.debug != null))
		{
			AnimationEventsEditor.runtime.AddLog(logStr);
		}
		
	}
}
