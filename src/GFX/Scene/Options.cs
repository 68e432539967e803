using System;

namespace Snopy.GFX.Scene
{
	/// <summary>
	/// What the view draws besides the objects themselves.
	/// </summary>
	[Flags]
	public enum Options
	{
		None = 0,
		ShowLights = 1,
		ShowPins = 2,
		ShowPoints = 4
	}
}
