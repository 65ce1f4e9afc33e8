/*
 * Describes one ability as serializable data: its names, button flags, type, buttons parsed from a
 * comma list, and the animation set names it may play. The random properties pick among those
 * names, either directly or after resolving each name against the global animation set list and
 * keeping only block or idle sets.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class Ability
{

    public string abilityName;
    public string gestureGroupName;
    public List<string> animationSetName = new List<string>();
    public string spriteName = string.Empty;
    public bool isHealth;
    public bool isBtn1;
    public bool isBtn2;
    public bool isBtn3;
    public int type;
    public bool useGestureRecognize = true;
    public List<AbilityButton> abilityButtons = new List<AbilityButton>();

    public int abilityButton
    {
        get { return 0;}
        set { throw new Exception("abilityButton set is restricted"); }
	}

    /// <summary>
    /// Each comma-separated piece is parsed as an integer and cast to AbilityButton, so "1,3" gives
    /// two buttons with values 1 and 3; an empty piece, as in "1,,3", makes int.Parse throw.
    /// </summary>
    public static List<AbilityButton> ParseAbilityButtonsList(string buttonsString)
    {
        if (string.IsNullOrEmpty(buttonsString)) {
            return new List<AbilityButton>();
        }

        return buttonsString.Split(',').Select(x => (AbilityButton) int.Parse(x)).ToList();
    }

    public string RandomSet {
        get { return animationSetName.Count > 0 ? animationSetName[UnityEngine.Random.Range(0, animationSetName.Count)] : string.Empty; }
	}

    public AnimationSet RandomBlockSet {
        get {
            List<AnimationSet> arr = new List<AnimationSet>();
            for (int i = 0; i < animationSetName.Count; i++) {
                // Names with no matching set are skipped, and a name listed twice adds its set
                // twice, doubling its chance of being picked.
                AnimationSet set = GlobalDataKeeper.runtime.animSet.FirstOrDefault(a => a.setName == animationSetName[i]);
                if (set != null && set.isFromBlock) {
                    arr.Add(set);
                }
            }
            return arr.Count > 0 ? arr[UnityEngine.Random.Range(0, arr.Count)] : null;
        }
    }

    public AnimationSet RandomIdleSet {
        get {
            List<AnimationSet> arr = new List<AnimationSet>();
            for (int i = 0; i < animationSetName.Count; i++) {
                AnimationSet set = GlobalDataKeeper.runtime.animSet.FirstOrDefault(a => a.setName == animationSetName[i]);
                if (set != null && set.isFromIdle) {
                    arr.Add(set);
                }
            }
            return arr.Count > 0 ? arr[UnityEngine.Random.Range(0, arr.Count)] : null;
        }
    }
}
