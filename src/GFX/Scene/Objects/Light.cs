using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using Snopy.GFX.Common;

namespace Snopy.GFX.Scene.Objects
{
	/// <summary>
	/// A point light: one of OpenGL's eight fixed-pipeline lights, shown as a small marker.
	/// </summary>
	public class Light : SceneObject
	{
		private const float MarkerRadius = 0.1f;

		public Light(Float3 position) : base(position)
		{
		}

		/// <summary>
		/// Switches on GL light number index at this light's position.
		/// </summary>
		public void Apply(int index)
		{
			LightName name = LightName.Light0 + index;
			GL.Enable(EnableCap.Light0 + index);
			GL.Light(name, LightParameter.Position, new Vector4(Position.X, Position.Y, Position.Z, 1));
			GL.Light(name, LightParameter.Diffuse, Color4.White);
		}

		public override void Draw(Scene scene)
		{
			if ((scene.Options & Options.ShowLights) == 0)
			{
				return;
			}
			GL.Disable(EnableCap.Lighting);
			GL.PointSize(10);
			GL.Begin(PrimitiveType.Points);
			GL.Color3(1f, 1f, 0f);
			GL.Vertex3(Position.X, Position.Y, Position.Z);
			GL.End();
			GL.Enable(EnableCap.Lighting);
		}

		public override float HitTest(Float3 origin, Float3 dir)
		{
			return Sphere.RayHit(Position, MarkerRadius, origin, dir);
		}
	}
}
