/*
 * Integer row for the game level table, keyed by id as text through GetKey. Its fields hold score,
 * looping, per-trap generation and animation values read from the table.
 */
using UnityEngine;

public class GameLevelData : AbstractData
{
	public readonly int id;
	public readonly int scoreRange;
	public readonly int loopSwitch;
	public readonly int trapGenRate01;
	public readonly int trapGenRate02;
	public readonly int trapGenRate03;
	public readonly int trapGenRate04;
	public readonly int trapGenRate05;
	public readonly int trapGenRate06;
	public readonly int trapGenRate07;
	public readonly int trapAniSpeed;

    public GameLevelData() { }

    public override string GetKey()
    {
        return id.ToString();
    }
}
