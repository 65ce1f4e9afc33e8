/*
 * Lists every enemy from GlobalDataKeeper in a second grid and sends the chosen row's index to
 * EnemiesEditorController.SetEnemy. Rows are named by their list index, and group 0x15 keeps them
 * as their own radio group, apart from the editor's rows in group 0x78. Destroy removes old rows
 * only at the end of the frame.
 */
using UnityEngine;

public class EnemyTableEditor : MonoBehaviour {
	public Transform enemyGrid;
	public Transform enemyPrefab;

	public void Enabled() {
		FillEnemyGrid();
	}

	private void SaveEnemies() {
		EnemiesEditorController.runtime.SaveEnemies();
	}
	
	public void FillEnemyGrid() {
		int count = enemyGrid.childCount;
		for (int i = count - 1; i >= 0; i--)	{			
			Destroy(enemyGrid.GetChild(i).gameObject);
		}		
		int trueid = 0;
		for (int i = 0; i < GlobalDataKeeper.runtime.enemies.Count; i++) {
			Transform el = Instantiate(enemyPrefab) as Transform;
			el.parent = enemyGrid;
			el.localScale = Vector3.one;
			el.localPosition = Vector3.zero;
			el.GetComponent<UIToggle>().group = 0x15;
			EventDelegate.Add(el.GetComponent<UIToggle>().onChange, OnEnemyChosen);
			el.GetComponentInChildren<UILabel>().text = GlobalDataKeeper.runtime.enemies[i].enemyName;
			el.gameObject.AddComponent<UIDragScrollView>().scrollView = enemyGrid.parent.GetComponent<UIScrollView>();
			el.name = trueid.ToString();
			trueid++;
		}
		enemyGrid.GetComponent<UIGrid>().Reposition();
		enemyGrid.GetComponent<UIGrid>().repositionNow = true;
	}
	 
	 public void OnEnemyChosen() {
		// Turn-off events are ignored; only the row that is now on is loaded.
		if(!UIToggle.current.value) return;
		foreach (Transform child in enemyGrid) {
			if (child.GetComponent<UIToggle>().value) {
				if(EnemiesEditorController.runtime.SetEnemy(int.Parse(child.name))) break;
			}
		}
	}
}
