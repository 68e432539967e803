using Snopy.GFX.Common;
using Snopy.GFX.Scene;
using Snopy.GFX.Scene.Objects;

namespace Snopy.GUI
{
	public class AddCube : AddObjectDialog
	{
		private readonly System.Windows.Forms.NumericUpDown edge;

		private AddCube() : base("Add Cube")
		{
			edge = AddField("Edge length", 1, 0.1m, 10, 2);
		}

		/// <summary>
		/// Asks for the edge; the new cube at the origin, or null when cancelled.
		/// </summary>
		public static SceneObject Execute()
		{
			using (AddCube dialog = new AddCube())
			{
				return dialog.Ask() ? new Cube(new Float3(), (float)dialog.edge.Value) : null;
			}
		}
	}
}
