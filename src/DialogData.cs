/*
 * Row type for a dialog table; GetKey returns the numeric id as text, so id 7 gives "7".
 */
using UnityEngine;

public class DialogData : AbstractData
{
	public readonly int id;
	public readonly string description;
	public readonly string yesPosition;
	public readonly string yesButtonText;
    public readonly string noButtonText;

    public DialogData() { }

    public override string GetKey()
    {
        return id.ToString();
    }
}
