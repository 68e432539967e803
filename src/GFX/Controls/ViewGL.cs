using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenTK.Platform;
using Snopy.GFX.Common;
using Snopy.GFX.Scene;
using Snopy.GFX.Scene.Objects;

namespace Snopy.GFX.Controls
{
	/// <summary>
	/// Draws a scene with OpenGL through a fixed camera and lets the mouse act on it with the
	/// scene's selected tool.
	/// </summary>
	public class ViewGL : UserControl
	{
		// The camera looks at the origin, where new objects appear, from above and in front.
		private static readonly Vector3 Eye = new Vector3(0, 2, 7);
		private const float FieldOfView = (float)(Math.PI / 4);

		private Snopy.GFX.Scene.Scene scene;
		private IWindowInfo windowInfo;
		private GraphicsContext context;

		// The object a Move or User Force press holds, and its point in the plane facing the camera.
		private SceneObject held;
		private int heldParticle;
		private Float3 heldPoint;
		private bool rayHeld;
		private Float3 rayOrigin;
		private Float3 rayDir;

		public ViewGL()
		{
			SetStyle(ControlStyles.Opaque | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
		}

		public Snopy.GFX.Scene.Scene Scene
		{
			get { return scene; }
			set { scene = value; }
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (DesignMode)
			{
				return;
			}
			Toolkit.Init();
			if (Configuration.RunningOnWindows)
			{
				windowInfo = Utilities.CreateWindowsWindowInfo(Handle);
			}
			else
			{
				// Mono's Windows Forms keeps its X display in its X11 driver.
				Type x11 = Type.GetType("System.Windows.Forms.XplatUIX11, System.Windows.Forms");
				BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
				windowInfo = Utilities.CreateX11WindowInfo((IntPtr)x11.GetField("DisplayHandle", flags).GetValue(null),
					(int)x11.GetField("ScreenNo", flags).GetValue(null), Handle,
					(IntPtr)x11.GetField("RootWindow", flags).GetValue(null), IntPtr.Zero);
			}
			context = new GraphicsContext(GraphicsMode.Default, windowInfo);
			context.MakeCurrent(windowInfo);
			context.LoadAll();
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			if (context != null)
			{
				context.Dispose();
				context = null;
			}
			base.OnHandleDestroyed(e);
		}

		private Matrix4 Projection()
		{
			return Matrix4.CreatePerspectiveFieldOfView(FieldOfView, (float)Width / Math.Max(1, Height), 0.1f, 100f);
		}

		private Matrix4 View()
		{
			return Matrix4.LookAt(Eye, Vector3.Zero, Vector3.UnitY);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (context == null || scene == null)
			{
				return;
			}
			Render();
			context.SwapBuffers();
		}

		/// <summary>
		/// Draws one frame of the scene into the back buffer.
		/// </summary>
		private void Render()
		{
			context.MakeCurrent(windowInfo);
			GL.Viewport(0, 0, Width, Height);
			GL.ClearColor(0.15f, 0.15f, 0.2f, 1f);
			GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
			GL.Enable(EnableCap.DepthTest);
			GL.Enable(EnableCap.ColorMaterial);
			GL.Enable(EnableCap.Normalize);
			GL.LightModel(LightModelParameter.LightModelTwoSide, 1);
			Matrix4 projection = Projection();
			Matrix4 view = View();
			GL.MatrixMode(MatrixMode.Projection);
			GL.LoadMatrix(ref projection);
			GL.MatrixMode(MatrixMode.Modelview);
			GL.LoadMatrix(ref view);

			scene.Frame();

			if (rayHeld && (scene.Options & Options.ShowPoints) != 0)
			{
				Float3 end = rayOrigin + rayDir * 100;
				GL.Disable(EnableCap.Lighting);
				GL.Color3(1f, 1f, 0f);
				GL.Begin(PrimitiveType.Lines);
				GL.Vertex3(rayOrigin.X, rayOrigin.Y, rayOrigin.Z);
				GL.Vertex3(end.X, end.Y, end.Z);
				GL.End();
			}
		}

		/// <summary>
		/// The ray from the camera through a pixel of the view, by the matrices the drawing uses.
		/// </summary>
		private void MouseRay(Point pixel, out Float3 origin, out Float3 dir)
		{
			Matrix4 inverse = Matrix4.Invert(View() * Projection());
			float x = 2f * pixel.X / Width - 1;
			float y = 1 - 2f * pixel.Y / Math.Max(1, Height);
			Vector4 near = Vector4.Transform(new Vector4(x, y, -1, 1), inverse);
			Vector4 far = Vector4.Transform(new Vector4(x, y, 1, 1), inverse);
			origin = new Float3(near.X / near.W, near.Y / near.W, near.Z / near.W);
			dir = (new Float3(far.X / far.W, far.Y / far.W, far.Z / far.W) - origin).Normalized();
		}

		/// <summary>
		/// The nearest object of the given type that the ray hits, or null; best is its distance.
		/// </summary>
		private SceneObject Pick(Type type, Float3 origin, Float3 dir, out float best)
		{
			SceneObject nearest = null;
			best = float.MaxValue;
			foreach (SceneObject o in scene.Objects)
			{
				float t = type.IsInstanceOfType(o) ? o.HitTest(origin, dir) : -1;
				if (t >= 0 && t < best)
				{
					best = t;
					nearest = o;
				}
			}
			return nearest;
		}

		/// <summary>
		/// Where the ray meets the plane through the held point that faces the camera.
		/// </summary>
		private Float3 HeldPlanePoint(Float3 origin, Float3 dir)
		{
			Float3 normal = new Float3(-Eye.X, -Eye.Y, -Eye.Z).Normalized();
			return origin + dir * (Float3.Dot(heldPoint - origin, normal) / Float3.Dot(dir, normal));
		}

		private void PushClothsAlongRay()
		{
			foreach (SceneObject o in scene.Objects)
			{
				if (o is Cloth)
				{
					((Cloth)o).PushAlongRay(rayHeld, rayOrigin, rayDir);
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (scene == null || e.Button != MouseButtons.Left)
			{
				return;
			}
			Float3 origin, dir;
			MouseRay(e.Location, out origin, out dir);
			// Pin and User Force act on cloths only; the other tools on any object.
			bool clothTool = scene.SelectedTool == MouseTool.Pin || scene.SelectedTool == MouseTool.AddForce;
			float t;
			SceneObject hit = Pick(clothTool ? typeof(Cloth) : typeof(SceneObject), origin, dir, out t);
			Cloth cloth = hit as Cloth;
			switch (scene.SelectedTool)
			{
				case MouseTool.Move:
					held = hit;
					heldPoint = origin + dir * t;
					break;
				case MouseTool.Pin:
					if (cloth != null)
					{
						cloth.TogglePin(cloth.NearestParticle(origin, dir));
					}
					break;
				case MouseTool.AddForce:
					held = cloth;
					if (cloth != null)
					{
						heldParticle = cloth.NearestParticle(origin, dir);
						heldPoint = cloth.Particles[heldParticle];
						cloth.Pull(heldParticle, heldPoint);
					}
					break;
				case MouseTool.AddForceRay:
					rayHeld = true;
					rayOrigin = origin;
					rayDir = dir;
					PushClothsAlongRay();
					break;
				case MouseTool.Delete:
					if (hit != null)
					{
						scene.Objects.Remove(hit);
					}
					break;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (held == null && !rayHeld)
			{
				return;
			}
			Float3 origin, dir;
			MouseRay(e.Location, out origin, out dir);
			if (rayHeld)
			{
				rayOrigin = origin;
				rayDir = dir;
				PushClothsAlongRay();
				return;
			}
			Float3 point = HeldPlanePoint(origin, dir);
			if (scene.SelectedTool == MouseTool.Move)
			{
				held.Move(point - heldPoint);
				heldPoint = point;
			}
			else
			{
				((Cloth)held).Pull(heldParticle, point);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (held is Cloth && scene.SelectedTool == MouseTool.AddForce)
			{
				((Cloth)held).Pull(-1, heldPoint);
			}
			held = null;
			if (rayHeld)
			{
				rayHeld = false;
				PushClothsAlongRay();
			}
		}

		/// <summary>
		/// Saves what the view shows as a BMP of its size, overwriting any file at fileName.
		/// </summary>
		public void TakeScreenShot(string fileName)
		{
			if (context == null || scene == null)
			{
				return;
			}
			// A fresh frame: what the back buffer holds after a swap is not defined.
			Render();
			using (Bitmap bitmap = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb))
			{
				BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
				GL.ReadPixels(0, 0, Width, Height, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, bits.Scan0);
				bitmap.UnlockBits(bits);
				// GL's rows run from the bottom up.
				bitmap.RotateFlip(RotateFlipType.RotateNoneFlipY);
				bitmap.Save(fileName, ImageFormat.Bmp);
			}
		}
	}
}
