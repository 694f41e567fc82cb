/*
 * Saved player profile. A new profile starts at level 0 with 250 gold, no cash, best score 0,
 * character 1 owned and selected, and ownedNoAds 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserInfo
{
	public int level;
	public int gold;
	public int cash;
	public int bestScore;
    public List<int> ownedCharacterList = new List<int>();
	public int selectedCharacterId;
	public int ownedNoAds;

    public UserInfo()
    {
        level = 0;
        gold = 250;
        cash = 0;
        bestScore = 0;
        selectedCharacterId = 1;
        ownedCharacterList.Add(1);
        ownedNoAds = 0;
    }
}
