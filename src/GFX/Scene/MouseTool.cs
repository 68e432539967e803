namespace Snopy.GFX.Scene
{
	/// <summary>
	/// What a press of the left mouse button does in the view.
	/// </summary>
	public enum MouseTool
	{
		None,
		Move,
		Pin,
		AddForce,
		AddForceRay,
		Delete
	}
}
