using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Snopy.GUI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Snopy.Tests
{
	/// <summary>
	/// Drives forms and controls as a user would: handlers, mouse presses, answers to modal dialogs.
	/// </summary>
	static class FormDriver
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		public static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, Members).GetValue(target);
		}

		public static void Click(object form, string handler)
		{
			form.GetType().GetMethod(handler, Members).Invoke(form, new object[] { form, EventArgs.Empty });
		}

		/// <summary>
		/// A press (OnMouseDown, OnMouseMove or OnMouseUp) of the left button at a pixel of the control.
		/// </summary>
		public static void Mouse(Control control, string what, int x, int y)
		{
			typeof(Control).GetMethod(what, Members).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
		}

		/// <summary>
		/// Once the next modal dialog is open, hands it to answer, which closes it.
		/// </summary>
		public static void Answer(Action<Form> answer)
		{
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
				if (dialog != null)
				{
					timer.Dispose();
					answer(dialog);
				}
			};
			timer.Start();
		}

		public static void ClickButton(Form dialog, string text)
		{
			foreach (Control c in dialog.Controls)
			{
				if (c is Button && c.Text == text)
				{
					((Button)c).PerformClick();
				}
			}
		}

		/// <summary>
		/// Starts the main window as Program does and, inside its render loop, hands it to body;
		/// then File > Exit closes it, which must end the loop.
		/// </summary>
		public static void Run(Action<MainForm> body)
		{
			MainForm form = new MainForm();
			Exception failure = null;
			Timer timer = new Timer();
			timer.Interval = 300;
			timer.Tick += delegate
			{
				timer.Dispose();
				try
				{
					body(form);
				}
				catch (Exception e)
				{
					failure = e;
				}
				Click(form, "exitToolStripMenuItem_Click");
			};
			timer.Start();
			form.Show();
			Application.DoEvents();
			if (failure != null)
			{
				throw new Exception(failure.Message, failure);
			}
			Assert.True(form.IsDisposed);
		}

		/// <summary>
		/// Repaints the control, one frame each, for the given real time.
		/// </summary>
		public static void Frames(Control control, double seconds)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (clock.Elapsed.TotalSeconds < seconds)
			{
				control.Refresh();
				Application.DoEvents();
			}
		}
	}
}
