/*
 * Models a solid cube centred on Position with the given edge. A mouse ray picks it through
 * HitTest. PushOut moves cloth particles that come within half an edge plus Skin to just outside
 * the nearest face. Draw emits its six faces as lit quads.
 */
using System;
using OpenTK.Graphics.OpenGL;
using Snopy.GFX.Common;

namespace Snopy.GFX.Scene.Objects
{
	/// <summary>
	/// A solid axis-aligned box of equal edges that the cloth can not pass into.
	/// </summary>
	public class Cube : SceneObject
	{
		private readonly float edge;

		public Cube(Float3 position, float edge) : base(position)
		{
			this.edge = edge;
		}

		public float Edge
		{
			get { return edge; }
		}

		public override float HitTest(Float3 origin, Float3 dir)
		{
			float near = float.MinValue;
			float far = float.MaxValue;
			float[] o = { origin.X - Position.X, origin.Y - Position.Y, origin.Z - Position.Z };
			float[] d = { dir.X, dir.Y, dir.Z };
			for (int axis = 0; axis < 3; axis++)
			{
				// Slab test: each axis gives the ray's interval between the two face planes, near
				// keeps the latest entry and far the earliest exit; a zero direction component
				// yields infinities, so a parallel ray passes only when it lies inside that slab.
				float t1 = (-edge / 2 - o[axis]) / d[axis];
				float t2 = (edge / 2 - o[axis]) / d[axis];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			// Example: edge 2 at the origin, ray from (0,0,5) along -Z gives z entries 4 and 6, so
			// it returns 4; an origin inside the cube gives a negative near, clamped to 0.
			return near <= far && far >= 0 ? Math.Max(0, near) : -1;
		}

		public override bool PushOut(ref Float3 p)
		{
			float h = edge / 2 + Skin;
			float[] d = { p.X - Position.X, p.Y - Position.Y, p.Z - Position.Z };
			int axis = 0;
			for (int i = 0; i < 3; i++)
			{
				// Outside the box widened by Skin on any axis means no contact; otherwise the axis
				// with the largest offset marks the nearest face, and only that coordinate is
				// snapped to it.
				if (Math.Abs(d[i]) >= h)
				{
					return false;
				}
				if (Math.Abs(d[i]) > Math.Abs(d[axis]))
				{
					axis = i;
				}
			}
			// Out through the nearest face.
			d[axis] = d[axis] < 0 ? -h : h;
			p = Position + new Float3(d[0], d[1], d[2]);
			return true;
		}

		public override void Draw(Scene scene)
		{
			float h = edge / 2;
			GL.Color3(0.4f, 0.8f, 0.4f);
			GL.Begin(PrimitiveType.Quads);
			for (int axis = 0; axis < 3; axis++)
			{
				for (int sign = -1; sign <= 1; sign += 2)
				{
					// The four corners of the face whose normal points along axis, in turn.
					float[] n = new float[3];
					n[axis] = sign;
					GL.Normal3(n[0], n[1], n[2]);
					for (int corner = 0; corner < 4; corner++)
					{
						float[] v = new float[3];
						v[axis] = sign * h;
						v[(axis + 1) % 3] = (corner == 1 || corner == 2 ? h : -h) * sign;
						v[(axis + 2) % 3] = corner >= 2 ? h : -h;
						GL.Vertex3(Position.X + v[0], Position.Y + v[1], Position.Z + v[2]);
					}
				}
			}
			GL.End();
		}
	}
}
