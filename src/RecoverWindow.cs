/*
 * Shows a recover offer during a paused fight, with a countdown, a price and a currency. Paying
 * deducts the price and hands control back to the gameplay controller, while letting the timer run
 * out finishes the fight. OpenRecover must run first: it pauses the fight, starts the countdown
 * and fills the labels that Recover later reads its price and currency back from.
 */
using UnityEngine;

public class RecoverWindow : MonoBehaviour {
	public UIToggle fight;
	public UILabel timeToRecover;
	public UILabel priceToRecover;
	public UILabel priceTypeToRecover;
	/// <summary>
	/// Seconds left, ticked down in Update only while isEnabled is set.
	/// </summary>
	float curTimeLeftForRecover;
	bool isEnabled;
	void Update() {
		// The countdown halts while the buy-currency panel is open, so a player sent there by
		// Recover loses no time.
		if(isEnabled&&!GameplayController.runtime.gpInterface.recom.buyCurrencyToggle.value){
			curTimeLeftForRecover -= Time.deltaTime;
			// Rounds and adds one so the label shows whole seconds down to 1; e.g. 2.4 s left
			// shows 3.
			timeToRecover.text = (Mathf.RoundToInt(curTimeLeftForRecover)+1).ToString();
			if(curTimeLeftForRecover<=0){
				timeToRecover.text = "0";
				EndCountDown();
			}
		}
	}
	public void OpenRecover() {
		GameplayController.runtime.PauseFight(false, true);
		isEnabled = true;
		// Rounded to whole seconds, e.g. 10 × 1.5 gives 15.
		curTimeLeftForRecover = Mathf.RoundToInt(GameplayController.runtime.timeToRecover * GameplayController.runtime.recoverTimeMultiplyer);
		timeToRecover.text =  curTimeLeftForRecover.ToString();
		priceToRecover.text = (Mathf.RoundToInt(GameplayController.runtime.priceToRecover * GameplayController.runtime.recoverPriceMultiplyer)).ToString();
		priceTypeToRecover.text = GameplayController.runtime.isNeedSilverForRecover ? "silver" : "gold";
	}
	public void EndCountDown() {
		isEnabled = false;
		GameplayController.runtime.gpInterface.eof_finishToggle.value = true;
		GameplayController.runtime.End();
		// Finishing animations are skipped when either fighter's current animation set has type 5
		// or 6.
		if(GameplayController.runtime.fighters.fighter1.anim.CurrentSet.animType!=5&&
		   GameplayController.runtime.fighters.fighter1.anim.CurrentSet.animType!=6&&
		   GameplayController.runtime.fighters.fighter2.anim.CurrentSet.animType!=5&&
		   GameplayController.runtime.fighters.fighter2.anim.CurrentSet.animType!=6){
			GameplayController.runtime.PlayAfterFightAnimations();
		}
	}
	public void Recover() {
		// Price and currency are parsed back from the labels set in OpenRecover, so the labels
		// hold the offer's state. The cost is taken from both the fighter's stats and the saved
		// profile to keep them in step; when funds are short, the buy-currency panel opens for the
		// matching currency.
		if(priceTypeToRecover.text=="silver"){
			if(GameplayController.runtime.fighters.profileFighter.profileStats.silver>=int.Parse(priceToRecover.text)){
				GameplayController.runtime.fighters.profileFighter.profileStats.silver-=int.Parse(priceToRecover.text);
				GameplayController.runtime.fighters.profile.profile.silverCount-=int.Parse(priceToRecover.text);
				fight.value = true;
				GameplayController.runtime.Recover();
				isEnabled = false;
			} else {
				GameplayController.runtime.gpInterface.recom.buyCurrencyToggle.value = true;
				GameplayController.runtime.gpInterface.recom.buyCurrency.SetSilver();
			}
		} else {
			if(GameplayController.runtime.fighters.profileFighter.profileStats.gold>=int.Parse(priceToRecover.text)){
				GameplayController.runtime.fighters.profileFighter.profileStats.gold-=int.Parse(priceToRecover.text);
				GameplayController.runtime.fighters.profile.profile.goldCount-=int.Parse(priceToRecover.text);
				fight.value = true;
				GameplayController.runtime.Recover();
				isEnabled = false;
			} else {
				GameplayController.runtime.gpInterface.recom.buyCurrencyToggle.value = true;
				GameplayController.runtime.gpInterface.recom.buyCurrency.SetGold();
			}
		}
	}
}
