using UnityEngine;

/// <summary>
/// Table row for a character; imageName names its folder under Resources/Character.
/// </summary>
public class CharacterData : AbstractData
{
	public readonly int id;
	public readonly string imageName;
	public readonly string characterName;

    public CharacterData() { }

    /// <summary>
    /// Rows are keyed by id as a string, so ids must be unique within the table.
    /// </summary>
    public override string GetKey()
    {
        return id.ToString();
    }
}
