/*
 * Drives the main window through its private handlers and fields with FormDriver and checks what
 * each toolbar and menu action does to the view's Scene. Modal dialogs are answered by queuing
 * FormDriver.Answer before the handler that opens them, since that handler blocks until the dialog
 * closes. Only the screenshot test runs the render loop; the other tests construct the form
 * without showing it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Snopy.GFX.Controls;
using Snopy.GFX.Scene;
using Snopy.GFX.Scene.Objects;
using Snopy.GUI;
using Xunit;

namespace Snopy.Tests
{
	public class MainFormTests
	{
		static Scene SceneOf(MainForm form)
		{
			return FormDriver.Field<ViewGL>(form, "glView").Scene;
		}

		static ToolStripButton Button(MainForm form, string name)
		{
			return FormDriver.Field<ToolStripButton>(form, name);
		}

		[Fact]
		public void RunningFormCountsFramesAndTakesScreenshots()
		{
			// Deleting the old file first means the Bitmap load below can only succeed if the
			// screenshot was written.
			File.Delete("c:\\1.bmp");
			Size size = Size.Empty;
			string fps = null;
			FormDriver.Run(form =>
			{
				Assert.All(FormDriver.Field<ToolStrip>(form, "toolStrip1").Items.OfType<ToolStripButton>(), b => Assert.NotNull(b.Image));
				ViewGL view = FormDriver.Field<ViewGL>(form, "glView");
				// More than a second of frames gives the FPS label time to show a count above
				// zero.
				FormDriver.Frames(view, 1.2);
				fps = FormDriver.Field<ToolStripStatusLabel>(form, "lbFPSStatus").Text;
				// With a cube at the origin the middle pixel differs from the corner, which the
				// last assert uses to tell a rendered image from a blank one.
				view.Scene.AddObject(new Cube(new Snopy.GFX.Common.Float3(), 1));
				FormDriver.Click(form, "tbScreenShot_Click");
				// The size is read here because the form is disposed once Run returns.
				size = view.Size;
			});
			Assert.True(int.Parse(fps) > 0);
			using (Bitmap shot = new Bitmap("c:\\1.bmp"))
			{
				Assert.Equal(size, shot.Size);
				Assert.NotEqual(shot.GetPixel(0, 0), shot.GetPixel(shot.Width / 2, shot.Height / 2));
			}
		}

		[Fact]
		public void AboutBoxOpensAndCloses()
		{
			using (MainForm form = new MainForm())
			{
				string text = null;
				// Joins the dialog's label texts before pressing OK, so the assert can search
				// them.
				FormDriver.Answer(d => { text = string.Join(" ", d.Controls.OfType<Label>().Select(l => l.Text)); FormDriver.ClickButton(d, "OK"); });
				FormDriver.Click(form, "aboutToolStripMenuItem_Click");
				Assert.Contains("Snopy Project", text);
			}
		}

		[Fact]
		public void NewSceneIsEmptyStoppedAndHasGravity()
		{
			using (MainForm form = new MainForm())
			{
				Scene scene = SceneOf(form);
				FormDriver.Click(form, "tbAddLight_Click");
				FormDriver.Click(form, "tbStart_Click");
				// A light and a started simulation are set up first so that New Scene has
				// something to clear and stop.
				FormDriver.Click(form, "mnNewScene_Click");
				Assert.Empty(scene.Objects);
				Assert.False(scene.InSimulation);
				Assert.True(scene.Environment.Gravity.Y < 0);
			}
		}

		[Theory]
		[InlineData("tbAddCloth_Click", typeof(Cloth), "Width")]
		[InlineData("tbAddCube_Click", typeof(Cube), "Edge")]
		[InlineData("tbAddSphere_Click", typeof(Sphere), "Radius")]
		public void AddAsksForTheSizeAndCancelAddsNothing(string handler, Type type, string size)
		{
			using (MainForm form = new MainForm())
			{
				Scene scene = SceneOf(form);
				FormDriver.Answer(d => FormDriver.ClickButton(d, "Cancel"));
				FormDriver.Click(form, handler);
				Assert.Empty(scene.Objects);
				Assert.Equal(MouseTool.None, scene.SelectedTool);

				// Sets the first numeric field of the size dialog to 1.5; the property named by
				// size must then read 1.5, and the tool switches to Move.
				FormDriver.Answer(d => { d.Controls.OfType<NumericUpDown>().First().Value = 1.5m; FormDriver.ClickButton(d, "OK"); });
				FormDriver.Click(form, handler);
				SceneObject added = Assert.Single(scene.Objects);
				Assert.IsType(type, added);
				Assert.Equal(1.5f, (float)type.GetProperty(size).GetValue(added));
				Assert.Equal(MouseTool.Move, scene.SelectedTool);
				Assert.True(Button(form, "tbToolMove").Checked);
			}
		}

		[Fact]
		public void LightsStopAtEightWithAnError()
		{
			using (MainForm form = new MainForm())
			{
				Scene scene = SceneOf(form);
				// MaxLights clicks fill the scene; the assert expects that to be eight lights.
				for (int i = 0; i < Scene.MaxLights; i++)
				{
					FormDriver.Click(form, "tbAddLight_Click");
				}
				Assert.Equal(8, scene.Objects.OfType<Light>().Count());
				string title = null;
				// The ninth light raises a modal box titled Error, closed here, and nothing is
				// added.
				FormDriver.Answer(d => { title = d.Text; d.Close(); });
				FormDriver.Click(form, "tbAddLight_Click");
				Assert.Equal("Error", title);
				Assert.Equal(8, scene.Objects.Count);
			}
		}

		[Fact]
		public void ToolbarFollowsToolsAndLocksWhileRunning()
		{
			using (MainForm form = new MainForm())
			{
				Scene scene = SceneOf(form);
				int changes = 0;
				scene.StateChanged += s => changes++;
				FormDriver.Click(form, "tbToolHang_Click");
				Assert.Equal(MouseTool.Pin, scene.SelectedTool);
				Assert.True(Button(form, "tbToolHang").Checked);
				// The delete handler checks tbToolDelete and unchecks the previously chosen
				// tbToolHang.
				FormDriver.Click(form, "tbDeleteObject_Click");
				Assert.True(Button(form, "tbToolDelete").Checked);
				Assert.False(Button(form, "tbToolHang").Checked);

				FormDriver.Click(form, "tbStart_Click");
				Assert.True(scene.InSimulation);
				foreach (string locked in new[] { "tbAddCloth", "tbAddCube", "tbAddSphere", "tbAddLight", "tbToolDelete", "tbStart" })
				{
					Assert.False(Button(form, locked).Enabled, locked);
				}
				Assert.True(Button(form, "tbStop").Enabled);
				FormDriver.Click(form, "tbStop_Click");
				Assert.False(scene.InSimulation);
				Assert.True(Button(form, "tbStart").Enabled);
				Assert.False(Button(form, "tbStop").Enabled);
				// The two tool picks, start and stop raise four StateChanged events in all.
				Assert.Equal(4, changes);
			}
		}

		[Theory]
		[InlineData("tbLights_Click", Options.ShowLights, "tbShowLights")]
		[InlineData("tbShowRays_Click", Options.ShowPoints, "tbShowRays")]
		[InlineData("tbShowPins_Click", Options.ShowPins, "tbShowPins")]
		public void OptionButtonsToggleTheirFlag(string handler, Options option, string button)
		{
			using (MainForm form = new MainForm())
			{
				Scene scene = SceneOf(form);
				Options before = scene.Options;
				FormDriver.Click(form, handler);
				// XOR with the option shows the handler flips only that flag.
				Assert.Equal(before ^ option, scene.Options);
				Assert.Equal((scene.Options & option) != 0, Button(form, button).Checked);
			}
		}
	}
}
