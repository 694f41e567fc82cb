/*
 * Maps game events to achievement reports. Character collection counts and best scores become
 * achievement table ids; each id is looked up, and when a row comes back it is reported through
 * the LoginManager singleton. Initialize is an empty hook.
 */
using UnityEngine;
using Custom;

public class TriggerManager : MonoSingleton<TriggerManager>
{
    public void Initialize()
    {
        
    }

    /// <summary>
    /// Only the exact counts 2, 5, 7, 10, 15 and 18 produce a lookup; any other count, such as 3,
    /// returns without reporting.
    /// </summary>
    public void OnCharacter_Collection(int characterCount)
    {
        AchievementData achievementData = null;
        if (characterCount == 2)
        {
            achievementData = TableManager._achievementTable.GetDataFromId("characterCollection_1");
        }
        else if (characterCount == 5)
        {
            achievementData = TableManager._achievementTable.GetDataFromId("characterCollection_5");
        }
        else if (characterCount == 7)
        {
            achievementData = TableManager._achievementTable.GetDataFromId("characterCollection_7");
        }
        else if (characterCount == 10)
        {
            achievementData = TableManager._achievementTable.GetDataFromId("characterCollection_10");
        }
        else if (characterCount == 15)
        {
            achievementData = TableManager._achievementTable.GetDataFromId("characterCollection_15");
        }
        else if (characterCount == 18)
        {
            achievementData = TableManager._achievementTable.GetDataFromId("characterCollection_18");
        }

        // Covers counts without a milestone as well as ids for which the table lookup returns
        // null.
        if (achievementData == null)
        {
            return;
        }
        
        // Report
        MonoSingleton<LoginManager>.Instance.SetAchievement(achievementData.GetAchievementId());
    }

    /// <summary>
    /// Branches run from the highest tier down, so one call reports only the top tier reached. For
    /// example, a score of 120 reports Score_100 and not Score_50. Scores below 10 report nothing.
    /// </summary>
    public void OnScore_Best(int score)
    {
        AchievementData achievementData = null;
        if (score >= 200)
        {
            achievementData = TableManager._achievementTable.GetDataFromId("Score_200");
        }
        else if (score >= 150)
        {
            achievementData = TableManager._achievementTable.GetDataFromId("Score_150");
        }
        else if (score >= 100)
        {
            achievementData = TableManager._achievementTable.GetDataFromId("Score_100");
        }
        else if (score >= 50)
        {
            achievementData = TableManager._achievementTable.GetDataFromId("Score_50");
        }
        else if (score >= 30)
        {
            achievementData = TableManager._achievementTable.GetDataFromId("Score_30");
        }
        else if (score >= 10)
        {
            achievementData = TableManager._achievementTable.GetDataFromId("Score_10");
        }
        
        if (achievementData == null)
        {
            return;
        }
        
        // Report
        MonoSingleton<LoginManager>.Instance.SetAchievement(achievementData.GetAchievementId());
    }
}
