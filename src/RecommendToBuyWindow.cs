/*
 * Builds a grid of purchasable item suggestions from a list of prizes and shows the player's
 * bottles, medals, silver and gold. Fill rebuilds the grid from scratch and then calls UpdateInfo.
 * Refresh keeps the existing entries, reassigns each one's item from its stored _item, and then
 * calls UpdateInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RecommendToBuyWindow : MonoBehaviour
{
	public Transform recomItemPrefab;
	public Transform recomItemsGrid;
	public ProfileInfo haveInfo;
	public UIToggle buyCurrencyToggle;
	public BuyCurrency buyCurrency;

	public void Fill(List<Prize> prizes)
	{
		if (prizes == null)
			return;
		int childCount = recomItemsGrid.childCount;
		// Children are removed from last to first so the indexes stay valid. DestroyImmediate
		// empties the grid at once, so the childCount check below sees zero.
		for (int i = childCount - 1; i >= 0; i--) {
			UnityEngine.Object.DestroyImmediate(recomItemsGrid.GetChild((int)i).gameObject);
		}
		if (recomItemsGrid.childCount == 0 && prizes.Count > 0)
		{
			for (int i = 0, n = prizes.Count; i < n; i++)
			{
				if (prizes [i].isForMoney)
				{
					// Only prizes whose type matches entries 0 to 6 of Common.itemType are
					// considered.
					if (prizes [i].itemType == Common.itemType [1] || prizes [i].itemType == Common.itemType [2] || prizes [i].itemType == Common.itemType [3] || prizes [i].itemType == Common.itemType [4] || prizes [i].itemType == Common.itemType [6] || prizes [i].itemType == Common.itemType [0] || prizes [i].itemType == Common.itemType [5])
					{
						BaseItem item = null;
						// "Better Item" picks the smallest upgrade over the item worn in that
						// slot: the lowest itemMultiplyer strictly above the worn one's. For
						// example, worn 1.5 and candidates 1.2, 2.0, 3.0 give 2.0. If nothing is
						// higher, item stays null and the prize is skipped.
						if (prizes [i].itemId == "Better Item")
						{
							BaseItem curWeared = GameplayController.runtime.fighters.profile.profile.itemsWeared [GameplayController.runtime.fighters.profile.profile.wearedTypes.ToList ().IndexOf (prizes [i].itemType)];
							for (int j = 0; j < GlobalDataKeeper.runtime.items.Count; j++)
							{
								BaseItem iter = GlobalDataKeeper.runtime.items [j];
								if (iter.type == curWeared.type && iter.itemMultiplyer > curWeared.itemMultiplyer)
								{
									if (item == null || iter.itemMultiplyer < item.itemMultiplyer)
									{
										item = iter;
									}
								}
							}
						}
						else
							item = GlobalDataKeeper.runtime.items.FirstOrDefault (a => a.id == prizes [i].itemId);
						if (item != null && !GameplayController.runtime.fighters.profile.profile.itemsBought.Contains (item))
						{
							// An entry is shown when isShowBuyMoney forces it, or when the player
							// can afford it. That means silver at least the price for priceValue
							// 1, gold at least the price for priceValue 2, and always for
							// priceValue 3.
							if (prizes [i].isShowBuyMoney || (item.priceValue == 1 && GameplayController.runtime.fighters.profileFighter.profileStats.silver >= item.price || item.priceValue == 2 && GameplayController.runtime.fighters.profileFighter.profileStats.gold >= item.price || item.priceValue == 3))
							{
								Transform itemTransform = (Transform)UnityEngine.Object.Instantiate (recomItemPrefab);
								itemTransform.parent = recomItemsGrid;
								itemTransform.localScale = Vector3.one;
								itemTransform.localPosition = new Vector3 (0, 0, -10);
								// Every entry shares toggle group 2505.
								itemTransform.GetComponent<UIToggle> ().group = 2505;
								RecomItem recomItem = itemTransform.GetComponent<RecomItem> ();
								recomItem.item = item;
								// The entry is named after its prize index.
								itemTransform.name = i.ToString ();
							}
						}
					}
				}
			}
			ListUtility.Reposition (recomItemsGrid, true, 0f);
		}
		UpdateInfo ();
	}

	public void Refresh()
	{
		int childCount = recomItemsGrid.childCount;
		for (int i = childCount - 1; i >= 0; i--) {
			RecomItem recomItem = recomItemsGrid.GetChild ((int)i).GetComponent<RecomItem> ();
			// The item property is assigned again from the stored _item value on the same
			// component.
			recomItem.item = recomItem._item;
		}
		UpdateInfo ();
	}

	public void UpdateInfo()
	{
		haveInfo.energyBottles.text = GameplayController.runtime.fighters.profileFighter.profileStats.energy.ToString ();
		haveInfo.lifeBottles.text = GameplayController.runtime.fighters.profileFighter.profileStats.life.ToString ();
		haveInfo.medalCount.text = GameplayController.runtime.fighters.profileFighter.profileStats.medals.ToString ();
		haveInfo.silverCount.text = GameplayController.runtime.fighters.profileFighter.profileStats.silver.ToString ();
		haveInfo.goldCount.text = GameplayController.runtime.fighters.profileFighter.profileStats.gold.ToString ();
	}
}
