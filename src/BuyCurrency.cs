/*
 * Rebuilds the currency shop grid for whichever tab toggle is on. SetSilver and SetGold switch
 * their toggle and then rebuild, while Fill reads the toggle state itself, so the current tab can
 * be refreshed by calling it directly.
 */
using UnityEngine;

public class BuyCurrency : MonoBehaviour
{
	public Transform currencyItemPrefab;
	public Transform silverGrid;
	public Transform goldGrid;

	public UIToggle silver;
	public UIToggle gold;

	public void SetSilver()
	{
		UIToggle.current = null;
		silver.value = true;
		Fill();
	}
	
	public void SetGold()
	{
		UIToggle.current = null;
		gold.value = true;
		Fill();
	}

	public void Fill()
	{
		Transform grid = silver.value ? silverGrid : goldGrid;

		int toDelete = grid.childCount;
		// Children are destroyed from last to first because DestroyImmediate removes them at once
		// and would shift the indices of the rest.
		for (int i = toDelete - 1; i >= 0; i--)		
		{			
			DestroyImmediate(grid.GetChild(i).gameObject);			
		}

		for (int i = 0; i < GlobalDataKeeper.runtime.items.Count; i++)
		{
			Item item = GlobalDataKeeper.runtime.items[i];
			// Only type 7 items whose silver flag matches the active tab are listed.
			if (item.type == 7 && silver.value == item.isSilver)
			{		
				Transform trans = (Transform)Instantiate(currencyItemPrefab);
				trans.parent = grid;
				trans.localScale = Vector3.one;
				trans.localPosition = new Vector3(0f, 0f, -10f);
				trans.GetComponent<UIToggle>().group = 2506;
				CurrencyItem currencyItem = trans.GetComponent<CurrencyItem>();
				currencyItem.image.spriteName = item.spriteName;
				currencyItem.itemName.text = item.itemName;
				currencyItem.isFree.GetComponent<UIToggle>().value = item.priceValue == 0;
				currencyItem.isSilver.GetComponent<UIToggle>().value = item.priceValue == 1;
				currencyItem.isGold.GetComponent<UIToggle>().value = item.priceValue == 2;
				currencyItem.isReal.GetComponent<UIToggle>().value = item.priceValue == 3;
				if (currencyItem.count != null)
				{
					currencyItem.count.text = item.reserved.ToString();
				}
				// Each entry is named by its index in the global item list, which ties it back to
				// its item.
				trans.name = i.ToString();
			}
		}
		ListUtility.Reposition(grid, true, 0f);
	}
}
