/*
 * Shows fight-test details for the enemy under test. Enable hooks SetAnimSet and SetAnimInSet into
 * the enemy's animation-set callbacks, shows the enemy's name, and stores the current set.
 */
using UnityEngine;

public class EnemyFightInfo : MonoBehaviour {
    public static EnemyFightInfo runtime;
    public FightTestEditor fte;
    public UILabel enemyName;
    public UILabel state;
    public UILabel comboName;
    public UILabel comboFreq;
    public UILabel animSetName;
    public UILabel animSetMultiplyer;
    public UILabel animCountInSet;
    public UILabel animNumInSet;    
    public UILabel animName;
    private AnimationSet curSet;

    void Awake() {
        runtime = this;
    }
    
    public void Enable() {
        fte = FightTestEditor.runtime;
        fte.enemy_set.animSetStarted = SetAnimSet;
        fte.enemy_set.animStarted = SetAnimInSet;
        // If reading the name throws, a warning is logged and the label stays unchanged.
        try {
            enemyName.text = fte.enemy.enemy.enemyName;
        } catch (System.Exception) {
            Debug.LogWarning("Exception catched at enemyName.text assignement");
        }
        SetAnimSet(fte.enemy_set.CurrentSet);
    }
        
    public void SetAnimSet(AnimationSet set) {
        // A null set leaves the stored curSet as it is.
        if(set == null) return;
        curSet = set;
    }

    public void SetAnimInSet(int animNum) {
    }
}
