using Snopy.GFX.Common;

namespace Snopy.GFX.Scene
{
	/// <summary>
	/// What the simulation takes from the world around the objects.
	/// </summary>
	public class Environment
	{
		private Float3 gravity = new Float3(0, -9.81f, 0);

		/// <summary>
		/// Acceleration of free particles, in units per second squared; earth gravity by default.
		/// </summary>
		public Float3 Gravity
		{
			get { return gravity; }
			set { gravity = value; }
		}
	}
}
