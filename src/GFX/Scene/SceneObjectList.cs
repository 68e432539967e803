using System.Collections.Generic;

namespace Snopy.GFX.Scene
{
	/// <summary>
	/// The objects of a scene, in the order they are drawn and simulated.
	/// </summary>
	public class SceneObjectList : List<SceneObject>
	{
	}
}
