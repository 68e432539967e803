using System;
using System.Collections.Generic;
using OpenTK.Graphics.OpenGL;
using Snopy.GFX.Common;

namespace Snopy.GFX.Scene.Objects
{
	/// <summary>
	/// A square grid of particles lying flat around its position, held together by distance
	/// constraints and moved by Verlet integration under the scene's gravity and the user's forces.
	/// </summary>
	public class Cloth : SceneObject
	{
		private const int Iterations = 10;
		private const float Damping = 0.01f;
		// Share of the way to the mouse point that a pulled particle goes each second.
		private const float PullRate = 10f;
		// Acceleration of the particles near a held User Force Ray, and how near they must be.
		private const float RayForce = 30f;
		private const float RayRadius = 0.3f;

		private struct Link
		{
			public int A;
			public int B;
			public float Rest;
		}

		private readonly float width;
		private readonly float depth;
		private readonly int points;
		private readonly Float3[] particles;
		private readonly Float3[] previous;
		private readonly bool[] pinned;
		private readonly List<Link> links = new List<Link>();

		private int pulled = -1;
		private Float3 pullTarget;
		private bool rayHeld;
		private Float3 rayOrigin;
		private Float3 rayDir;

		public Cloth(Float3 position, float width, float depth, int points) : base(position)
		{
			this.width = width;
			this.depth = depth;
			this.points = points;
			particles = new Float3[points * points];
			pinned = new bool[points * points];
			for (int z = 0; z < points; z++)
			{
				for (int x = 0; x < points; x++)
				{
					particles[z * points + x] = position + new Float3(width * ((float)x / (points - 1) - 0.5f), 0, depth * ((float)z / (points - 1) - 0.5f));
					// Structural links along both sides, shear links across both diagonals.
					if (x > 0) AddLink(z * points + x, z * points + x - 1);
					if (z > 0) AddLink(z * points + x, (z - 1) * points + x);
					if (x > 0 && z > 0) AddLink(z * points + x, (z - 1) * points + x - 1);
					if (x < points - 1 && z > 0) AddLink(z * points + x, (z - 1) * points + x + 1);
				}
			}
			previous = (Float3[])particles.Clone();
		}

		private void AddLink(int a, int b)
		{
			Link link;
			link.A = a;
			link.B = b;
			link.Rest = (particles[a] - particles[b]).Length;
			links.Add(link);
		}

		public float Width
		{
			get { return width; }
		}

		public Float3[] Particles
		{
			get { return particles; }
		}

		public bool[] Pinned
		{
			get { return pinned; }
		}

		public void TogglePin(int particle)
		{
			pinned[particle] = !pinned[particle];
		}

		/// <summary>
		/// Index of the particle nearest to the ray origin + t * dir.
		/// </summary>
		public int NearestParticle(Float3 origin, Float3 dir)
		{
			int nearest = 0;
			float best = float.MaxValue;
			for (int i = 0; i < particles.Length; i++)
			{
				float t;
				float distance = Float3.RayDistance(particles[i], origin, dir, out t);
				if (distance < best)
				{
					best = distance;
					nearest = i;
				}
			}
			return nearest;
		}

		/// <summary>
		/// User Force: the simulation pulls the particle toward target; -1 lets go.
		/// </summary>
		public void Pull(int particle, Float3 target)
		{
			pulled = particle;
			pullTarget = target;
		}

		/// <summary>
		/// User Force Ray: while held, the particles near the ray are pushed along it.
		/// </summary>
		public void PushAlongRay(bool held, Float3 origin, Float3 dir)
		{
			rayHeld = held;
			rayOrigin = origin;
			rayDir = dir;
		}

		public override float HitTest(Float3 origin, Float3 dir)
		{
			float t;
			float spacing = Math.Max(width, depth) / (points - 1);
			return Float3.RayDistance(particles[NearestParticle(origin, dir)], origin, dir, out t) <= spacing ? t : -1;
		}

		public override void Move(Float3 offset)
		{
			base.Move(offset);
			for (int i = 0; i < particles.Length; i++)
			{
				particles[i] += offset;
				previous[i] += offset;
			}
		}

		public override void Step(Scene scene, float dt)
		{
			for (int i = 0; i < particles.Length; i++)
			{
				Float3 p = particles[i];
				if (pinned[i])
				{
					continue;
				}
				if (i == pulled)
				{
					particles[i] = p + (pullTarget - p) * Math.Min(1, PullRate * dt);
					previous[i] = particles[i];
					continue;
				}
				Float3 a = scene.Environment.Gravity;
				float t;
				if (rayHeld && Float3.RayDistance(p, rayOrigin, rayDir, out t) < RayRadius)
				{
					a += rayDir * RayForce;
				}
				particles[i] = p + (p - previous[i]) * (1 - Damping) + a * (dt * dt);
				previous[i] = p;
			}

			for (int n = 0; n < Iterations; n++)
			{
				foreach (Link link in links)
				{
					// Pinned and pulled particles do not give way; the others share the correction.
					float wa = pinned[link.A] || link.A == pulled ? 0 : 1;
					float wb = pinned[link.B] || link.B == pulled ? 0 : 1;
					Float3 d = particles[link.B] - particles[link.A];
					float length = d.Length;
					if (wa + wb == 0 || length == 0)
					{
						continue;
					}
					Float3 correction = d * ((length - link.Rest) / length / (wa + wb));
					particles[link.A] += correction * wa;
					particles[link.B] -= correction * wb;
				}
			}

			for (int i = 0; i < particles.Length; i++)
			{
				foreach (SceneObject o in scene.Objects)
				{
					// A particle that touches a solid stops there, which lets the cloth come to rest on it.
					if (!pinned[i] && o.PushOut(ref particles[i]))
					{
						previous[i] = particles[i];
					}
				}
			}
		}

		public override void Draw(Scene scene)
		{
			GL.Color3(0.3f, 0.5f, 0.9f);
			GL.Begin(PrimitiveType.Triangles);
			for (int z = 0; z < points - 1; z++)
			{
				for (int x = 0; x < points - 1; x++)
				{
					// Counter-clockwise seen from above, the side the normals point to.
					Vertex(x, z);
					Vertex(x, z + 1);
					Vertex(x + 1, z);
					Vertex(x + 1, z);
					Vertex(x, z + 1);
					Vertex(x + 1, z + 1);
				}
			}
			GL.End();

			GL.Disable(EnableCap.Lighting);
			if ((scene.Options & Options.ShowPoints) != 0)
			{
				DrawParticles(3, 1f, 1f, 1f, false);
			}
			if ((scene.Options & Options.ShowPins) != 0)
			{
				DrawParticles(8, 1f, 0f, 0f, true);
			}
			if ((scene.Options & Options.ShowLights) != 0)
			{
				GL.Enable(EnableCap.Lighting);
			}
		}

		private void Vertex(int x, int z)
		{
			// The normal of the surface at a particle, from its neighbours along both sides.
			Float3 across = particles[z * points + Math.Min(x + 1, points - 1)] - particles[z * points + Math.Max(x - 1, 0)];
			Float3 along = particles[Math.Min(z + 1, points - 1) * points + x] - particles[Math.Max(z - 1, 0) * points + x];
			Float3 n = Float3.Cross(along, across).Normalized();
			Float3 p = particles[z * points + x];
			GL.Normal3(n.X, n.Y, n.Z);
			GL.Vertex3(p.X, p.Y, p.Z);
		}

		private void DrawParticles(float size, float r, float g, float b, bool pinnedOnly)
		{
			GL.PointSize(size);
			GL.Color3(r, g, b);
			GL.Begin(PrimitiveType.Points);
			for (int i = 0; i < particles.Length; i++)
			{
				if (pinned[i] || !pinnedOnly)
				{
					GL.Vertex3(particles[i].X, particles[i].Y, particles[i].Z);
				}
			}
			GL.End();
		}
	}
}
