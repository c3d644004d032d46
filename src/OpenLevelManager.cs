/*
 * Keeps the player level at which each feature opens. The rows come from the miscellaneous table
 * with ids 39 to 47, and construction sorts them by factor and seeds the tracked level from
 * Player.NewLevel. Every write to Level recomputes NextLevel. GetOpenInfo moves the tracked level
 * and parses that row's info into pairs, GetNextInfo parses the row for NextLevel, and
 * GetOpenLevel maps a module type to a row and returns its factor.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class OpenLevelManager:ManagerClass<OpenLevelManager>
{
	int level;
	//1,请求等级,第一次默认当前玩家等级，当任意请求发出时，更新该等级
	public int NextLevel;	//2,下个等级
	/// <summary>
	/// Holds rows in ascending factor order once SortLevelList has run, and UpdateNextLevel relies
	/// on that order.
	/// </summary>
	List<Miscellaneous> levelList = new List<Miscellaneous>();
	public OpenLevelManager ()
	{
		initData ();	
	}

	int Level
	{
		get{
			return level;
		}
		set{
			level = value;
			UpdateNextLevel ();
		}
	}

	void initData ()
	{
		for (int i = 39; i < 48; i++) {
			levelList.Add (Singleton<MiscellaneousManager>.Instance.GetItem (i));
		}

		// The sort must come before Level is assigned, because the Level setter runs
		// UpdateNextLevel, which stops at the first greater factor it meets.
		SortLevelList ();
		Level = Player.NewLevel;
	}

	internal bool OpenLevel(int id)
	{
		return true;
	}

	/*---------------------------------------------------方法-------------------------------------------------------- */
	//1, 当前的等级的开放信息
	public Dictionary<string ,string > GetOpenInfo (int level)
	{
		Level = level;
		return GetDic (level);
	}

	public Dictionary<string ,string > GetNextInfo ()
	{
		return GetDic (NextLevel);
	}

	Dictionary<string ,string > GetDic (int level)
	{
		// Returns null when no row has this factor or its info is empty or the literal text
		// "null". Otherwise info is split on '|' into entries and each entry on '#' into key and
		// value, so "a#1|b#2" gives a→1, b→2; a repeated key makes Dictionary.Add throw.
		Miscellaneous m = levelList.Find (p => p.factor == level);
		Dictionary<string ,string > newDic = new Dictionary<string, string> ();
		if (m == null || m.info == string.Empty || m.info == "null") {
			m = null;
			newDic = null;
			return null;
		} else {
			string[] array = m.info.Split ('|');
			for (int i = 0; i < array.Length; i++) {
				string[] p = array [i].Split ('#');
				newDic.Add (p [0], p [1]);
				p = null;
			}
			array = null;
			m = null;
			return newDic;
		}

	}

	void SortLevelList ()
	{
		for (int i = 0; i < levelList.Count - 1; i++) {
			for (int j = levelList.Count - 1; j > i; j--) {
				if (levelList [j].factor < levelList [j - 1].factor) {
					Miscellaneous temp = levelList [j - 1];
					levelList [j - 1] = levelList [j];
					levelList [j] = temp;
				}
			}
		}
	}

	public void UpdateNextLevel ()
	{
		NextLevel = 0;
		for (int i = 0; i < levelList.Count; i++) {
			// The comparison is strict: with factors 5, 10, 20 and Level 10, NextLevel becomes 20,
			// not 10.
			if (levelList [i].factor > Level) {
				NextLevel = levelList [i].factor;
				break;
			}
		}
		//补——玩家异常的解决方式：玩家等级超过最大值默认开启功能所有及以上功能
		if (NextLevel == 0) {
			// With Level 20 in that example no factor is greater, so the loop leaves 0 and this
			// fallback applies.
			NextLevel = 999;
		}
	}

	bool CanInjoin (int key)
	{
		Miscellaneous unit = levelList.Find (p => p.id == key);
		if (unit != null) {
			return Player.NewLevel >= unit.factor;
		}
		return true;
	}

	public int GetOpenLevel (int type)
	{
		// Types 9 to 12 all map to row 40; unmapped types give id 0, and when no row has the
		// mapped id the result is 0.
		int tableId = GetTableId (type);
		Miscellaneous m = levelList.Find (p => p.id == tableId);
		if (m != null) {
			return m.factor;
		}

		return 0;
	}

	private int GetTableId (int modelId)
	{
		switch (modelId) {
		case 5:
			return 39;
		case 9:
		case 10:
		case 11:
		case 12:
			return 40;
		case 6:
			return 41;
		case 8:
			return 42;
		case 7:
			return 43;
		case 44:
			return 44;
		case 45:
			return 45;
		case 46:
			return 46;
		case 47:
			return 47;
		default:
			return 0;
		}
	}
}
