/*
 * Runs an editor screen for the enemy list held by GlobalDataKeeper. It builds one toggle row per
 * enemy in a grid, tracks which enemy is selected, and shows that enemy in a character preview.
 * Enable binds the shared list and starts Open behind the loading panel; Open rebuilds the rows,
 * sorted by name or by rating, and marks the row to select. Choosing a row goes through
 * OnEnemyChosen to SetEnemy, which reloads the preview and, once the loading panel hides, enables
 * the cloth, tweaks and combos editors. Adding, deleting, renaming, copy/paste and equipment
 * changes edit the same list in place, and SaveEnemies writes it to the database.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class EnemiesEditorController : MonoBehaviour {
    public CharacterLoader characterPrefab;
    public Transform enemiesGrid;
    public UILabel enemyName;
    public Transform menuItemPrefab;
    
    /// <summary>
    /// Enemy whose row is selected. While it is null, AddEnemyElement selects the row at index
    /// toShow and sets this field from it.
    /// </summary>
    [NonSerialized]public BaseEnemy curEnemy;
    
    /// <summary>
    /// After Init this is the same list object as GlobalDataKeeper.runtime.enemies, so sorting,
    /// inserting and removing here change the shared list directly.
    /// </summary>
    public List<BaseEnemy> enemies;
    
    /// <summary>
    /// Enemy just built by AddEnemy; Open clears it after a rebuild.
    /// </summary>
    private BaseEnemy addEnemy;
    
    /// <summary>
    /// Index of the row to select when curEnemy is null; SetEnemy, AddEnemy, DeleteEnemy and
    /// RenameEnemy keep it updated.
    /// </summary>
    private int toShow;
    
    /// <summary>
    /// True from Enable until Close.
    /// </summary>
    public static bool isActive;
    
    /// <summary>
    /// Last instance to run Awake, reached by other editors such as EnemyTableEditor.
    /// </summary>
    static public EnemiesEditorController runtime = null;
    
    /// <summary>
    /// Built from the selected enemy by CopyEnemy. PasteEnemy creates a fresh BaseEnemy from it
    /// each time, so several pastes never share one object.
    /// </summary>
    private BaseEnemy copiedEnemy;
    
    public GameObject pasteBtn;
    
    public UIToggle firstToggle;
    
    /// <summary>
    /// Toggle of the row chosen last. Its name is the enemy's list index, and RenameEnemy and
    /// PasteEnemy write its labels.
    /// </summary>
    public UIToggle curEnemyToggle;
    
    /// <summary>
    /// MenuControllerEditor.runtime must already be set, since the preview loader is taken from it.
    /// The paste button stays hidden until CopyEnemy runs.
    /// </summary>
    void Awake() {
        runtime = this;
        characterPrefab = MenuControllerEditor.runtime.enemies_CL.GetComponent<CharacterLoader>();
        pasteBtn.SetActive(false);
        EventDelegate.Add(enemyName.transform.parent.GetComponent<UIInput>().onChange, RenameEnemyInput);
    }

    void Start() {
    
    }    

    void Update() {
        // With no enemies, Open adds no rows, so the menu's loading state is ended here on every
        // frame.
        if (enemies == null || enemies.Count == 0) MenuControllerEditor.runtime.EndLoading();
    }
    
    public void Init() {
        enemies = GlobalDataKeeper.runtime.enemies;
    }

    /// <summary>
    /// Open does not run directly; it runs through OpenCoroutine, which is handed to SetLoading as
    /// the callback to run once loading is shown.
    /// </summary>
    public void Enable() {
        Init();
        isActive = true;
        GlobalDataKeeper.runtime.SetLoading(true, OpenCoroutine);
        
        enemyName.text = "Enemy";
    }

    /// <summary>
    /// Selects the first toggle before loading the list.
    /// </summary>
    void OnEnable() {
        firstToggle.value = true;
        Enable();
    }

    void OnDisable() {
        CleanEnemies();
    }

    public void OpenCoroutine(){
        // The coroutine is started by its string name, which lets Unity find the private Open
        // method.
        StartCoroutine("Open");
    }

    public void Close() {
        isActive = false;	
        characterPrefab.DeleteCharacter();
    }
    
    /// <summary>
    /// Compares the enemyName values with AlphanumComparatorFast.
    /// </summary>
    public static int SortByName(BaseEnemy a, BaseEnemy b) {
        AlphanumComparatorFast cp = new AlphanumComparatorFast();
        return cp.Compare(a.enemyName, b.enemyName);
    }

    /// <summary>
    /// Sorts by ascending rating: for ratings 5 and 3 it returns 1, so the enemy rated 3 comes
    /// first.
    /// </summary>
    public static int SortByRating(BaseEnemy a, BaseEnemy b) {
        int rate1 = a.GetRating();
        int rate2 = b.GetRating();
        if(rate1 > rate2) return 1;
        if(rate1 < rate2) return -1;
        return 0;
    }

    /// <summary>
    /// The sort type is stored globally, so Open and AddEnemy both read it; the grid is rebuilt
    /// behind the loading panel.
    /// </summary>
    public void SortName() {
        GlobalDataKeeper.runtime.enemySortType = EnemySortingType.ByName;
        GlobalDataKeeper.runtime.SetLoading(true, OpenCoroutine);
    }

    public void SortRating() {
        GlobalDataKeeper.runtime.enemySortType = EnemySortingType.ByRating;
        GlobalDataKeeper.runtime.SetLoading(true, OpenCoroutine);
    }
    
    /// <summary>
    /// DestroyImmediate is used because Destroy waits for the end of the frame, and the old rows
    /// would then still count in childCount and the grid layout. The coroutine yields whenever i %
    /// 7 == 0 (i = 0, 7, 14, …), which spreads row creation across frames.
    /// </summary>
    private IEnumerator Open() {
        int count = enemiesGrid.childCount;
        for (int i = count - 1; i >= 0; i--) {			
            DestroyImmediate(enemiesGrid.GetChild(i).gameObject);
        }
        if(GlobalDataKeeper.runtime.enemySortType == EnemySortingType.ByName) enemies.Sort(SortByName);
        else enemies.Sort(SortByRating);
        
        Transform chosenChild = null;
        bool isShown = false;
        for (int i = 0; i < enemies.Count; i++) {
            if(AddEnemyElement(i, ref chosenChild)) isShown = true;
            if(i%7 == 0) yield return 0;
        }
        addEnemy = null;
        
        // If no row matched curEnemy or toShow, for example when toShow is past the end of the
        // list, the last row starts selected instead.
        if(!isShown && enemiesGrid.childCount > 0) {
            enemiesGrid.GetChild(enemiesGrid.childCount - 1).GetComponent<UIToggle>().startsActive = true;
            chosenChild = enemiesGrid.GetChild(enemiesGrid.childCount - 1);
        }
        ListUtility.Reposition(enemiesGrid, true);
        if(chosenChild != null) ListUtility.ScrollToItem(chosenChild);
        GlobalDataKeeper.runtime.SetLoading(false);
        
    }
    
    /// <summary>
    /// Creates one row for enemies[i] and puts it in the shared toggle group 0x78, so only one row
    /// can be on at a time. The row's name is set to i; OnEnemyChosen and PasteEnemy parse that
    /// name back into a list index. Returns true when this row is the one to select, and passes
    /// that row back out through chosenChild.
    /// </summary>
    private bool AddEnemyElement(int i, ref Transform chosenChild) {
        bool ret = false;
        Transform el = Instantiate(menuItemPrefab) as Transform;
        el.parent = enemiesGrid;
        el.localScale = Vector3.one;
        el.localPosition = Vector3.zero;
        el.GetComponent<UIToggle>().startsActive = false;
        el.GetComponent<UIToggle>().group = 0x78;
        EventDelegate.Add(el.GetComponent<UIToggle>().onChange, OnEnemyChosen);
        // With nothing selected, the row at toShow is the one picked. Its enemy becomes curEnemy,
        // so the next check also matches this row.
        if (curEnemy == null && i == toShow){
            el.GetComponent<UIToggle>().startsActive = true;
            curEnemy = enemies[i];  
            ret = true;  
            chosenChild = el;
        }
        if (curEnemy != null && curEnemy == enemies[i]){
            el.GetComponent<UIToggle>().startsActive = true;
            ret = true;
            chosenChild = el;
        }
        el.gameObject.GetComponent<UIDragScrollView>().scrollView = enemiesGrid.parent.GetComponent<UIScrollView>();
        el.GetComponent<EnEEnemyElement>().enemy_name.text = enemies[i].enemyName;
        el.GetComponent<EnEEnemyElement>().enemy_mode.text = (enemies[i].isTwoHanded ? "2H" : "1H");
        el.GetComponent<EnEEnemyElement>().enemy_rate.text = enemies[i].GetRating().ToString();
        el.name = i.ToString();
        return ret;
    }

    /// <summary>
    /// NGUI fires onChange both when a toggle turns off and when one turns on. Only the turn-on
    /// event goes further, and the row that is now on is loaded through the index stored in its
    /// name.
    /// </summary>
    public void OnEnemyChosen() {
        if(!UIToggle.current.value) return;
        ListUtility.ScrollToItem(UIToggle.current.transform);
        foreach (Transform child in enemiesGrid) {
            curEnemyToggle = UIToggle.current;
            if (child.GetComponent<UIToggle>().value) {
                if(SetEnemy(int.Parse(child.name))) break;
            }
        }
    }
    
    /// <summary>
    /// Stores both the enemy and its index, fills the name input, and reloads the preview for the
    /// new enemy. ChooseChosen is subscribed so the other editors are enabled only once the loading
    /// panel hides. It always returns true, which stops the caller's loop at the first active row.
    /// </summary>
    public bool SetEnemy(int num) {
        curEnemy = enemies[num];
        toShow = num;
        enemyName.transform.parent.GetComponent<UIInput>().value = curEnemy.enemyName;
        characterPrefab.DeleteCharacter();
        characterPrefab.enemy = curEnemy;
        ClothEditorController.runtime.SetToggles();
        GlobalDataKeeper.runtime.loadingPanelHided += ChooseChosen;
        UIToggle.current = null;
        characterPrefab.StartLoading_panel();
        MenuControllerEditor.runtime.EndLoading();
        return true;
    }

    public void ChooseChosen() {
        // Unsubscribes first so that each SetEnemy leads to exactly one run.
        GlobalDataKeeper.runtime.loadingPanelHided -= ChooseChosen;
        ClothEditorController.runtime.Enable();
        TweaksEditorController.runtime.Enable();
        CombosEditorController.runtime.Enable();
        if(curEnemyToggle != null) enemiesGrid.parent.GetComponent<UIScrollView>().MoveRelative(new Vector3(0,1,0));
    }
    

    /// <summary>
    /// The new name comes from the label, or "Enemy" if the label is empty, and GetNewName makes it
    /// unique using Compare. With an enemy selected, the new enemy is built from it and takes its
    /// equipment. Otherwise a one-handed enemy with no cloak or chain is built, with random
    /// equipment.
    /// </summary>
    public void AddEnemy() {
        string name = enemyName.text == string.Empty ? "Enemy" : enemyName.text;
        name = ListUtility.GetNewName(Compare, name);
        
        if (curEnemy != null) {
            addEnemy = new BaseEnemy(curEnemy);
        } else {
            addEnemy = new BaseEnemy();
            addEnemy.isTwoHanded = false;
            addEnemy.isCloakOn = false;
            addEnemy.isChainOn = false;
            List<string> animSetNames = new List<string>();
            List<int> setFrequencies = new List<int>();
            List<bool> setHave = new List<bool>();
            for (int i = 0; i < GlobalDataKeeper.runtime.animSet.Count; i++) {
                AnimationSet set = GlobalDataKeeper.runtime.animSet[i];
                // isTwoHanded was just set to false, so only sets with modeTag 1 pass. Of those,
                // only animType 5 or 6 are kept, each with frequency 0 and setHave false. The
                // three arrays stay parallel by index.
                if (set.modeTag == 1 && !addEnemy.isTwoHanded || set.modeTag == 2 && addEnemy.isTwoHanded) {
                    if (set.animType == 5 || set.animType == 6) {
                        animSetNames.Add(set.setName);
                        int frequency = 0;
                        setFrequencies.Add(frequency);
                        bool have = false;
                        setHave.Add(have);
                    }
                }
            }
            addEnemy.animSet = animSetNames.ToArray();
            addEnemy.setFrequency = setFrequencies.ToArray();
            addEnemy.setHave = setHave.ToArray();
        }
        addEnemy.enemyName = name;
        
        if (curEnemy == null) {
            // Random.Range with int arguments excludes the maximum, so each index falls in
            // 0..Count-1. Every category list needs at least one element for this indexing.
            addEnemy.head = CharacterGenerator.sortedElements["character"]["head"][UnityEngine.Random.Range(0, CharacterGenerator.sortedElements["character"]["head"].Count)];
            addEnemy.body = CharacterGenerator.sortedElements["character"]["body"][UnityEngine.Random.Range(0, CharacterGenerator.sortedElements["character"]["body"].Count)];
            addEnemy.boots = CharacterGenerator.sortedElements["character"]["boot"][UnityEngine.Random.Range(0, CharacterGenerator.sortedElements["character"]["boot"].Count)];
            addEnemy.helmet = CharacterGenerator.sortedElements["character"]["helmet"][UnityEngine.Random.Range(0, CharacterGenerator.sortedElements["character"]["helmet"].Count)];
            addEnemy.shield = CharacterGenerator.sortedElements["character"]["shield"][UnityEngine.Random.Range(0, CharacterGenerator.sortedElements["character"]["shield"].Count)];
            addEnemy.gloves = CharacterGenerator.sortedElements["character"]["glove"][UnityEngine.Random.Range(0, CharacterGenerator.sortedElements["character"]["glove"].Count)];
            addEnemy.chain = CharacterGenerator.sortedElements["character"]["necklace"][UnityEngine.Random.Range(0, CharacterGenerator.sortedElements["character"]["necklace"].Count)];
            addEnemy.cloak = CharacterGenerator.sortedElements["character"]["cloak"][UnityEngine.Random.Range(0, CharacterGenerator.sortedElements["character"]["cloak"].Count)];
            addEnemy.sword = CharacterGenerator.sortedElements["character"]["sword"][UnityEngine.Random.Range(0, CharacterGenerator.sortedElements["character"]["sword"].Count)];
        } else {
            addEnemy.head = curEnemy.head;    
            addEnemy.body = curEnemy.body;
            addEnemy.boots = curEnemy.boots;
            addEnemy.helmet = curEnemy.helmet;      
            addEnemy.shield = curEnemy.shield;       
            addEnemy.gloves = curEnemy.gloves;    
            addEnemy.chain = curEnemy.chain;       
            addEnemy.cloak = curEnemy.cloak;       
            addEnemy.sword = curEnemy.sword; 
        }
        
        // Inserts by the active sort without reordering existing enemies, so toShow is the new
        // enemy's index in the current order.
        Comparison<BaseEnemy> cmp = GlobalDataKeeper.runtime.enemySortType == EnemySortingType.ByName ? (Comparison<BaseEnemy>)SortByName : SortByRating;
        // Finds the first enemy that sorts after the new one, or appends when there is none. For
        // example, with ratings [2,4,7] and a new rating of 5, pos is 2 and the list becomes
        // [2,4,5,7].
        int pos = enemies.FindIndex(a => cmp(a, addEnemy) > 0);
        if (pos < 0) pos = enemies.Count;
        enemies.Insert(pos, addEnemy);
        toShow = enemies.IndexOf(addEnemy);
        Transform el = null;
        // curEnemy is cleared so that AddEnemyElement selects the new row through toShow and makes
        // addEnemy the current enemy.
        curEnemy = null;
        AddEnemyElement(toShow, ref el);
        ListUtility.InsertItem(enemiesGrid, el, toShow+1);
        ListUtility.ScrollToItem(el);
    }

    /// <summary>
    /// Removes the selected enemy and the row named with its former index. ListUtility.RemoveItem
    /// reports which row to select next, and the first row is used as a fallback. Turning that
    /// row's toggle on fires OnEnemyChosen, which loads it.
    /// </summary>
    public void DeleteEnemy() {
        if(curEnemy != null) {
            toShow = enemies.IndexOf(curEnemy);
            enemies.Remove(curEnemy);
            if(toShow >= enemies.Count) {
                toShow = enemies.Count;
            }
            curEnemy = null;
            characterPrefab.DeleteCharacter();
            Transform el = null;
            Transform newSelf = null;
            foreach (Transform child in enemiesGrid) {
                if(child.name == toShow.ToString()) {
                    el = child;
                    break;
                }
            }
            ListUtility.RemoveItem(enemiesGrid, el, toShow, ref newSelf);
            if(newSelf == null && enemiesGrid.childCount > 0) newSelf = enemiesGrid.GetChild(0);
            if(newSelf != null)  {
                ListUtility.ScrollToItem(newSelf);
                newSelf.GetComponent<UIToggle>().value = true;
            }
        }
    }

    /// <summary>
    /// Only drops this controller's reference to the list; the shared list in GlobalDataKeeper is
    /// left as it is. Destroy removes the rows at the end of the frame.
    /// </summary>
    public void CleanEnemies() {
        enemies = null;
        curEnemy = null;
        characterPrefab.DeleteCharacter();
        toShow = 0;
        for (int i = enemiesGrid.childCount - 1; i >= 0; i--)	{			
            Destroy(enemiesGrid.GetChild(i).gameObject);
        }			
    }
    
    public void RenameEnemyInput() {
        if(skipRename) return;
    }
    
    /// <summary>
    /// Set only while RenameEnemy writes to the input itself, so RenameEnemyInput can tell that
    /// write apart from typing.
    /// </summary>
    private bool skipRename;
    
    /// <summary>
    /// Needs both curEnemy and curEnemyToggle to be set. The name typed in the label is made unique
    /// first, then written to the enemy, its row label and back to the input.
    /// </summary>
    public void RenameEnemy() {
        string name = ListUtility.GetNewName(Compare, enemyName.text);
        toShow = enemies.IndexOf(curEnemy);
        curEnemy.enemyName = name;
        curEnemyToggle.GetComponent<EnEEnemyElement>().enemy_name.text = curEnemy.enemyName;
        skipRename = true;
        enemyName.transform.parent.GetComponent<UIInput>().value = curEnemy.enemyName;
        skipRename = false;
    }

    /// <summary>
    /// Returns true when no enemy has exactly this name, meaning the name is free; the comparison
    /// is case-sensitive.
    /// </summary>
    public bool Compare(string str) {
        return enemies.FirstOrDefault(a => a.enemyName == str) == null;
    }
    
    /// <summary>
    /// Puts the list back into GlobalDataKeeper, then saves it between opening and closing the
    /// config database. Saving needs the database to be open.
    /// </summary>
    public void SaveEnemies() {
        GlobalDataKeeper.runtime.enemies = enemies;
        SQLSaver.OpenDB(SQLSaver.DBPath_config);
        GlobalDataKeeper.runtime.SaveEnemies();
        SQLSaver.CloseDB();
    }
    
    /// <summary>
    /// Category keys map to fields: "boot" to boots, "glove" to gloves and "necklace" to chain. An
    /// element is assigned only if one with that name exists and its name differs from the current
    /// one; only then does the preview reload behind the loading panel. An unknown category does
    /// nothing. The current element in that slot must not be null.
    /// </summary>
    public void ChangeElement(string category, string name) {
        if(curEnemy == null)return;
        UIToggle.current = null;
        bool changed = false;
        switch (category) {
        case "body":
            CharacterElement ret = CharacterGenerator.sortedElements["character"][category].FirstOrDefault(a => a.name == name);
            if(ret != null && curEnemy.body.name != ret.name) {
                changed = true;
                curEnemy.body = ret;
            }
            break;
        case "head":
            CharacterElement ret1 = CharacterGenerator.sortedElements["character"][category].FirstOrDefault(a => a.name == name);
            if(ret1 != null && curEnemy.head.name != ret1.name) {
                changed = true;
                curEnemy.head = ret1;
            }
            break;
        case "boot":
            CharacterElement ret2 = CharacterGenerator.sortedElements["character"][category].FirstOrDefault(a => a.name == name);
            if(ret2 != null && curEnemy.boots.name != ret2.name) {
                changed = true;
                curEnemy.boots = ret2;
            }
            break;
        case "glove":
            CharacterElement ret3 = CharacterGenerator.sortedElements["character"][category].FirstOrDefault(a => a.name == name);
            if(ret3 != null && curEnemy.gloves.name != ret3.name) {
                changed = true;
                curEnemy.gloves = ret3;
            }
            break;
        case "necklace":
            CharacterElement ret4 = CharacterGenerator.sortedElements["character"][category].FirstOrDefault(a => a.name == name);
            if(ret4 != null && curEnemy.chain.name != ret4.name) {
                changed = true;
                curEnemy.chain = ret4;
            }
            break;
        case "sword":
            CharacterElement ret5 = CharacterGenerator.sortedElements["character"][category].FirstOrDefault(a => a.name == name);
            if(ret5 != null && curEnemy.sword.name != ret5.name) {
                changed = true;
                curEnemy.sword = ret5;
            }
            break;
        case "shield":
            CharacterElement ret6 = CharacterGenerator.sortedElements["character"][category].FirstOrDefault(a => a.name == name);
            if(ret6 != null && curEnemy.shield.name != ret6.name) {
                changed = true;
                curEnemy.shield = ret6;
            }
            break;
        case "helmet":
            CharacterElement ret7 = CharacterGenerator.sortedElements["character"][category].FirstOrDefault(a => a.name == name);
            if(ret7 != null && curEnemy.helmet.name != ret7.name) {
                changed = true;
                curEnemy.helmet = ret7;
            }
            break;
        case "cloak":
            CharacterElement ret8 = CharacterGenerator.sortedElements["character"][category].FirstOrDefault(a => a.name == name);
            if(ret8 != null && curEnemy.cloak.name != ret8.name) {
                changed = true;
                curEnemy.cloak = ret8;
            }
            break;
        }
        if(changed) GlobalDataKeeper.runtime.SetLoading(true, ReloadCharacter);
    }

    public void ReloadCharacter() {
        // The enemy is read before DeleteCharacter and set again after it, so the reload always
        // uses the same enemy whatever DeleteCharacter does to that field. A load still in
        // progress is stopped first.
        BaseEnemy lastEnemy = characterPrefab.enemy;
        if(characterPrefab.isLoading) characterPrefab.StopLoading();
        characterPrefab.DeleteCharacter();
        characterPrefab.enemy = lastEnemy;
        characterPrefab.StartLoading_panel(false);
        GlobalDataKeeper.runtime.SetLoading(false);
    }
    
    public void CopyEnemy() {
        if(curEnemy != null) {
            copiedEnemy = new BaseEnemy(curEnemy);
            pasteBtn.SetActive(true);
        }
    }
    
    /// <summary>
    /// Replaces the selected enemy with a fresh copy of the copied one but keeps its own name. It
    /// updates the row labels and stores the copy at the row's list index. OnEnemyChosen then runs
    /// with this row as UIToggle.current, and because the row is still on, the preview reloads with
    /// the pasted enemy.
    /// </summary>
    public void PasteEnemy() {
        if(copiedEnemy != null && curEnemy != null) {
            string name = curEnemy.enemyName;
            curEnemy = new BaseEnemy(copiedEnemy);
            curEnemy.enemyName = name;
            curEnemyToggle.GetComponent<EnEEnemyElement>().enemy_mode.text = (curEnemy.isTwoHanded ? "2H" : "1H");
            curEnemyToggle.GetComponent<EnEEnemyElement>().enemy_rate.text = curEnemy.GetRating().ToString();
            enemies[int.Parse(curEnemyToggle.name)] = curEnemy;
            UIToggle.current = curEnemyToggle;
            OnEnemyChosen();
            UIToggle.current = null;
        }
    }
}
