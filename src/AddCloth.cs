using Snopy.GFX.Common;
using Snopy.GFX.Scene;
using Snopy.GFX.Scene.Objects;

namespace Snopy.GUI
{
	public class AddCloth : AddObjectDialog
	{
		private readonly System.Windows.Forms.NumericUpDown width;
		private readonly System.Windows.Forms.NumericUpDown depth;
		private readonly System.Windows.Forms.NumericUpDown points;

		private AddCloth() : base("Add Cloth")
		{
			width = AddField("Width", 2, 0.1m, 10, 2);
			depth = AddField("Depth", 2, 0.1m, 10, 2);
			points = AddField("Points along a side", 20, 2, 60, 0);
		}

		/// <summary>
		/// Asks for the size; the new cloth lying flat at the origin, or null when cancelled.
		/// </summary>
		public static SceneObject Execute()
		{
			using (AddCloth dialog = new AddCloth())
			{
				return dialog.Ask() ? new Cloth(new Float3(), (float)dialog.width.Value, (float)dialog.depth.Value, (int)dialog.points.Value) : null;
			}
		}
	}
}
