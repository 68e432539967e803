/*
 * Models a solid ball at Position. RayHit serves both its picking and the light markers. PushOut
 * moves any point inside radius plus Skin radially onto that shell. Draw tessellates it into
 * latitude bands of quad strips whose unit directions double as normals.
 */
using System;
using OpenTK.Graphics.OpenGL;
using Snopy.GFX.Common;

namespace Snopy.GFX.Scene.Objects
{
	/// <summary>
	/// A solid ball that the cloth can not pass into.
	/// </summary>
	public class Sphere : SceneObject
	{
		private const int Slices = 24;
		private const int Stacks = 16;

		private readonly float radius;

		public Sphere(Float3 position, float radius) : base(position)
		{
			this.radius = radius;
		}

		public float Radius
		{
			get { return radius; }
		}

		/// <summary>
		/// Distance along the ray to the ball at center with the given radius, or -1 if it misses.
		/// </summary>
		public static float RayHit(Float3 center, float radius, Float3 origin, Float3 dir)
		{
			float t;
			float distance = Float3.RayDistance(center, origin, dir, out t);
			if (distance > radius)
			{
				return -1;
			}
			// Closest approach t minus the half-chord gives the entry point: centre 5 ahead,
			// radius 1, passing through it gives 5 - 1 = 4; a ray starting inside clamps to 0.
			return Math.Max(0, t - (float)Math.Sqrt(radius * radius - distance * distance));
		}

		public override float HitTest(Float3 origin, Float3 dir)
		{
			return RayHit(Position, radius, origin, dir);
		}

		public override bool PushOut(ref Float3 p)
		{
			Float3 d = p - Position;
			if (d.Length >= radius + Skin)
			{
				return false;
			}
			p = Position + d.Normalized() * (radius + Skin);
			return true;
		}

		public override void Draw(Scene scene)
		{
			GL.Color3(0.9f, 0.4f, 0.3f);
			for (int i = 0; i < Stacks; i++)
			{
				GL.Begin(PrimitiveType.QuadStrip);
				// Running j up to Slices inclusive repeats the first longitude, closing each band
				// at the seam.
				for (int j = 0; j <= Slices; j++)
				{
					Vertex(i + 1, j);
					Vertex(i, j);
				}
				GL.End();
			}
		}

		private void Vertex(int stack, int slice)
		{
			// Angle a runs from the +Y pole (stack 0) to -Y (stack 16), and b runs once around Y;
			// stack 8 gives a = π/2, the equator.
			double a = Math.PI * stack / Stacks;
			double b = 2 * Math.PI * slice / Slices;
			Float3 n = new Float3((float)(Math.Sin(a) * Math.Cos(b)), (float)Math.Cos(a), (float)(Math.Sin(a) * Math.Sin(b)));
			Float3 v = Position + n * radius;
			GL.Normal3(n.X, n.Y, n.Z);
			GL.Vertex3(v.X, v.Y, v.Z);
		}
	}
}
