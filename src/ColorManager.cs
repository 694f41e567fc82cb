/*
 * Holds a palette of hex colour strings and a current index into it; CurrentColor converts the
 * selected entry to a Color.
 */
using UnityEngine;

public class ColorManager : MonoSingleton<ColorManager>
{
	[HideInInspector]
	public int _currentColorIndex;

	public string[] _colors = {
		"36e384", 
		"ffde7d", 
		"2de3a9", 
		"80c4b9"
	};


	#region variable getter/setter

	public Color CurrentColor
	{
		get
		{
			return Custom.Utils.HexToColor(this._colors[this._currentColorIndex]);
		}
	}

	#endregion

	public void Initialize ()
	{
		ChangeColor();
	}

	public void ChangeColor ()
	{
		// The index is re-rolled until it differs from the current one. For example, with four
		// colours and a current index of 2, the result is 0, 1 or 3.
		int random = Random.Range(0, this._colors.Length);
		while(random == this._currentColorIndex)
		{
			random = Random.Range(0, this._colors.Length);
		}

		this._currentColorIndex = random;
	}
}
