/*
 * A message offering a fixed exchange of 10 realCount for 10000 silver. It is refused when fewer
 * than 10 are held, and closing it just hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINotEnoughMoneyMessage : UIPanelBase 
{ 
	public void OnCloseButtonClick()
	{
		Hide();

		AudioControllerWrapper.runtime.PlaySound("UINextPrevShopItemButtonClick");
	}

	public void OnBuyButtonClick()
	{
		if (GlobalDataKeeper.runtime.selectedProfile.realCount < 10)
			return;

		GlobalDataKeeper.runtime.selectedProfile.silverCount += 10000;
		GlobalDataKeeper.runtime.selectedProfile.realCount -= 10;

		UIProfileStatsController.runtime.UpdateStats();
		Hide();

		AudioControllerWrapper.runtime.PlaySound("UINextPrevShopItemButtonClick");
	}
}
