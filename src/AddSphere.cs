using Snopy.GFX.Common;
using Snopy.GFX.Scene;
using Snopy.GFX.Scene.Objects;

namespace Snopy.GUI
{
	public class AddSphere : AddObjectDialog
	{
		private readonly System.Windows.Forms.NumericUpDown radius;

		private AddSphere() : base("Add Sphere")
		{
			radius = AddField("Radius", 0.5m, 0.05m, 5, 2);
		}

		/// <summary>
		/// Asks for the radius; the new sphere at the origin, or null when cancelled.
		/// </summary>
		public static SceneObject Execute()
		{
			using (AddSphere dialog = new AddSphere())
			{
				return dialog.Ask() ? new Sphere(new Float3(), (float)dialog.radius.Value) : null;
			}
		}
	}
}
