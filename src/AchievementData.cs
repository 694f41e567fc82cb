using UnityEngine;

/// <summary>
/// Table row for an achievement, keyed by the name TriggerManager asks for ("Score_10", ...).
/// </summary>
public class AchievementData : AbstractData
{
	public readonly string id;
	public readonly string achievementId;

    public AchievementData() { }

    public override string GetKey()
    {
        return id;
    }

    /// <summary>
    /// The achievement's id on the store's game service.
    /// </summary>
    public string GetAchievementId()
    {
        return achievementId;
    }
}
