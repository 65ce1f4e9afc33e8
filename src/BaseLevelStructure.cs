/*
 * Serializable level node with identity, map point names, unlock rule, prizes and display flags,
 * linked into a tree through parent; it resolves inherited point names up that tree and picks an
 * unused id.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BaseLevelStructure{
	public string parentID = string.Empty;
	public string name = string.Empty;
	public string id = string.Empty;
	public string description = string.Empty;
	public bool isNew = true;
	public bool autoUnlockRules = true;

	public bool map2DPointSameAsParent = true;
	public string map2DPointName = string.Empty;
	public bool mlPointSameAsParent = true;
	public string mlPointName = string.Empty;

	public LevelUnlockRule unlockRule = new LevelUnlockRule();
	public List<Prize> winPrizes = new List<Prize>();
	public bool wearPrises = true;

	public bool hideWhenLocked = false;
	public bool hideAfterDefeat = false;
	public bool autorunOnSelect = false;
	public bool locked = false;

	public bool giveWinPrizes = true;

	public BaseLevelStructure parent = null;

	/// <summary>
	/// Climbs parent while each level inherits, returning the first own mlPointName, or the build
	/// config's root point name when the top level also inherits.
	/// </summary>
	public string GetMLPointName() {
		if(mlPointSameAsParent){
			if(parent != null){
				return parent.GetMLPointName();
			}else{
				return GlobalDataKeeper.runtime.buildConfig.rootPointName;
			}
		}else{
			return mlPointName;
		}
	}

	/// <summary>
	/// Retries until newID is absent from ids, dropping as many trailing characters as the current
	/// counter has digits and appending the next counter. Trace: ids holding lvl1 and lvl2 turns
	/// lvl1 into lvl2, then lvl3.
	/// </summary>
	public void NewID(string newID, List<string> ids){
		int i = 1;
		while (ids.Contains(newID)) {
				if(i<10){
					newID = newID.Remove(newID.Length-1);
				} else if(i<100){
					newID = newID.Remove(newID.Length-2);
				} else if(i<1000){
					newID = newID.Remove(newID.Length-3);
				} else if(i<10000){
					newID = newID.Remove(newID.Length-4);
				}
				i++;
				newID += i.ToString();
			}
		this.id = newID;
	}
}
