/*
 * Presses each mouse tool at the middle pixel of the running view and checks its effect on the
 * objects at the origin. InView starts the main window, selects the tool through its toolbar
 * handler and passes the view, its scene and the middle pixel to the test body.
 */
using System;
using Snopy.GFX.Common;
using Snopy.GFX.Controls;
using Snopy.GFX.Scene;
using Snopy.GFX.Scene.Objects;
using Xunit;

namespace Snopy.Tests
{
	/// <summary>
	/// The mouse tools, chosen on the main window's toolbar and pressed in its view; the camera
	/// looks at the origin, so the view's middle pixel lies on objects placed there.
	/// </summary>
	public class ViewTests
	{
		static void InView(string tool, Action<ViewGL, Scene, int, int> body)
		{
			FormDriver.Run(form =>
			{
				ViewGL view = FormDriver.Field<ViewGL>(form, "glView");
				FormDriver.Click(form, tool);
				body(view, view.Scene, view.Width / 2, view.Height / 2);
			});
		}

		/// <summary>
		/// Zero gravity leaves the cloth still unless a tool moves it; its middle particle, index
		/// 60, lies at the origin under the middle pixel. Starting the simulation lets the force
		/// tools move particles over frames.
		/// </summary>
		static Cloth WeightlessCloth(Scene scene)
		{
			scene.Environment.Gravity = new Float3();
			Cloth cloth = new Cloth(new Float3(), 2, 2, 11);
			scene.AddObject(cloth);
			scene.Start();
			return cloth;
		}

		[Fact]
		public void MoveDragsTheObjectUnderTheMouse()
		{
			InView("tbToolMove_Click", (view, scene, x, y) =>
			{
				Cube cube = new Cube(new Float3(), 1);
				scene.AddObject(cube);
				FormDriver.Mouse(view, "OnMouseDown", x, y);
				FormDriver.Mouse(view, "OnMouseMove", x + 60, y);
				FormDriver.Mouse(view, "OnMouseUp", x + 60, y);
				// A 60-pixel drag to the right moves the cube along X only.
				Assert.True(cube.Position.X > 0.5f);
				Assert.Equal(0, cube.Position.Y, 3);
			});
		}

		[Fact]
		public void PinTogglesTheParticleUnderTheMouse()
		{
			InView("tbToolHang_Click", (view, scene, x, y) =>
			{
				Cloth cloth = WeightlessCloth(scene);
				FormDriver.Mouse(view, "OnMouseDown", x, y);
				Assert.Equal(60, Array.IndexOf(cloth.Pinned, true));
				Assert.Single(cloth.Pinned, true);
				// Pressing the same particle again unpins it.
				FormDriver.Mouse(view, "OnMouseDown", x, y);
				Assert.DoesNotContain(true, cloth.Pinned);
			});
		}

		[Fact]
		public void UserForcePullsTheParticleAfterTheMouse()
		{
			InView("tbToolForce_Click", (view, scene, x, y) =>
			{
				Cloth cloth = WeightlessCloth(scene);
				FormDriver.Mouse(view, "OnMouseDown", x, y);
				FormDriver.Mouse(view, "OnMouseMove", x, y - 60);
				// Frames are repainted so the simulation steps while the mouse is held.
				FormDriver.Frames(view, 0.6);
				Assert.True(cloth.Particles[60].Y > 0.5f);
			});
		}

		[Fact]
		public void UserForceRayPushesTheClothAwayFromTheCamera()
		{
			InView("tbToolRay_Click", (view, scene, x, y) =>
			{
				Cloth cloth = WeightlessCloth(scene);
				FormDriver.Mouse(view, "OnMouseDown", x, y);
				FormDriver.Frames(view, 0.3);
				FormDriver.Mouse(view, "OnMouseUp", x, y);
				// The middle particle is pushed back along -Z and down, while corner 0 stays at
				// height 0.
				Assert.True(cloth.Particles[60].Z < -0.1f && cloth.Particles[60].Y < 0);
				Assert.Equal(0, cloth.Particles[0].Y, 3);
			});
		}

		[Fact]
		public void DeleteRemovesOnlyTheObjectUnderTheMouse()
		{
			InView("tbDeleteObject_Click", (view, scene, x, y) =>
			{
				Sphere aside = new Sphere(new Float3(2, 0, 0), 0.5f);
				scene.AddObject(new Cube(new Float3(), 1));
				scene.AddObject(aside);
				FormDriver.Mouse(view, "OnMouseDown", x, y);
				// The cube at the origin is under the middle pixel; the sphere at X = 2 is not.
				Assert.Same(aside, Assert.Single(scene.Objects));
			});
		}

		[Fact]
		public void ClothFallsWhileRunningAndStopFreezesIt()
		{
			FormDriver.Run(form =>
			{
				ViewGL view = FormDriver.Field<ViewGL>(form, "glView");
				Cloth cloth = new Cloth(new Float3(), 2, 2, 11);
				view.Scene.AddObject(cloth);
				FormDriver.Frames(view, 0.2);
				// Repainting before Start must not move the cloth; after Stop its position must
				// stay exactly the same.
				Assert.Equal(0, cloth.Particles[60].Y);
				FormDriver.Click(form, "tbStart_Click");
				FormDriver.Frames(view, 0.3);
				FormDriver.Click(form, "tbStop_Click");
				float stopped = cloth.Particles[60].Y;
				Assert.True(stopped < -0.1f);
				FormDriver.Frames(view, 0.2);
				Assert.Equal(stopped, cloth.Particles[60].Y);
			});
		}
	}
}
