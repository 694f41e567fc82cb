/*
 * Loads JSON data tables into static dictionaries keyed by each row's GetKey. LoadAllTable fills
 * the character, achievement and game-level tables once per run, and lookups go through
 * TableDictionary, whose methods accept numeric or string IDs.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// Keys are always strings, and TKey is not used. An int ID is converted with ToString, so 7 looks
/// up "7".
/// </summary>
public class TableDictionary<TKey, T> : Dictionary<string, T>
{
	public bool ContainsId (int id)
	{
		return this.ContainsKey(id.ToString());
	}

	public T GetDataFromId (int id)
	{
		return GetDataFromId(id.ToString());
	}

	public T GetDataFromId (string id)
	{
		if (this.ContainsKey(id))
		{
			return this[id];
		}
		
		// A missing ID returns default(T) instead of throwing.
		return default(T);
	}
}

public class TableManager {
	private static bool _isAlreadyLoaded = false;
	
	// Table Dictionaries
	public static TableDictionary<string, CharacterData> _characterTable = new TableDictionary<string, CharacterData>();
	public static TableDictionary<string, AchievementData> _achievementTable = new TableDictionary<string, AchievementData>();
	public static TableDictionary<string, GameLevelData> _gameLevelTable = new TableDictionary<string, GameLevelData>();
	public static TableDictionary<string, DialogData> _dialogTable = new TableDictionary<string, DialogData>();

	public static void LoadAllTable()
	{
		// The guard keeps a second call from adding every row again, since Dictionary.Add throws
		// on a duplicate key.
		if(_isAlreadyLoaded)
		{
			Debug.Log ("Table is Already Loaded.");
			return;
		}

		// Local Json DataTable
		LoadTable<CharacterData>("DataTable/CharacterData", _characterTable);
		LoadTable<AchievementData>("DataTable/AchievementData", _achievementTable);
		LoadTable<GameLevelData>("DataTable/GameLevelData", _gameLevelTable);

		_isAlreadyLoaded = true;
	}

	public static void LoadTable<T>(string filePath, Dictionary<string, T> dict) where T : AbstractData
	{
		List<T> list = new List<T>();
		JsonReader.LoadTable(filePath, list);
		if(list == null)
		{
			return;
		}

		foreach(T item in list)
		{
			// Two rows with the same key in one file make Add throw an ArgumentException.
			dict.Add(item.GetKey(), item);
		}
	}
}
