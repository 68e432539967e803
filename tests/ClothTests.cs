/*
 * Checks the cloth simulation without a window: a cloth is built in a Scene, advanced, and its
 * particle positions are asserted. The asserts index particles as an 11 by 11 grid, where 0 and 10
 * are the corners of one edge, 60 is the middle and 120 the far corner.
 */
using System;
using System.Linq;
using Snopy.GFX.Common;
using Snopy.GFX.Scene;
using Snopy.GFX.Scene.Objects;
using Xunit;

namespace Snopy.Tests
{
	public class ClothTests
	{
		/// <summary>
		/// Starts the cloth 1 above the obstacle's center so that it falls onto it.
		/// </summary>
		static Cloth Drop(SceneObject obstacle)
		{
			Scene scene = new Scene();
			Cloth cloth = new Cloth(new Float3(0, 1, 0), 2, 2, 11);
			scene.AddObject(cloth);
			scene.AddObject(obstacle);
			scene.Advance(4);
			return cloth;
		}

		[Fact]
		public void PinnedParticlesStayWhileTheRestFalls()
		{
			Scene scene = new Scene();
			Cloth cloth = new Cloth(new Float3(), 2, 2, 11);
			cloth.TogglePin(0);
			cloth.TogglePin(10);
			scene.AddObject(cloth);
			scene.Advance(1);
			Assert.Equal(new Float3(-1, 0, -1), cloth.Particles[0]);
			Assert.Equal(new Float3(1, 0, -1), cloth.Particles[10]);
			Assert.True(cloth.Particles[120].Y < -1);
		}

		[Fact]
		public void ClothComesToRestOnASphereWithNoParticleInside()
		{
			Sphere sphere = new Sphere(new Float3(), 0.5f);
			Cloth cloth = Drop(sphere);
			Assert.All(cloth.Particles, p => Assert.True(p.Length >= 0.5f - 1e-4f));
			// PushOut's Skin of 0.01 puts the middle particle just above the top at 0.5, inside
			// this range.
			Assert.InRange(cloth.Particles[60].Y, 0.49f, 0.55f);
		}

		[Fact]
		public void ClothComesToRestOnACubeWithNoParticleInside()
		{
			Cube cube = new Cube(new Float3(), 1);
			Cloth cloth = Drop(cube);
			Assert.All(cloth.Particles, p => Assert.True(new[] { p.X, p.Y, p.Z }.Max(Math.Abs) >= 0.5f - 1e-4f));
			Assert.InRange(cloth.Particles[60].Y, 0.49f, 0.55f);
		}
	}
}
