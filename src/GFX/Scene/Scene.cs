using System;
using System.Diagnostics;
using OpenTK.Graphics.OpenGL;
using Snopy.GFX.Scene.Objects;

namespace Snopy.GFX.Scene
{
	public delegate void StateChangedDelegate(object sender);

	/// <summary>
	/// The objects, the environment they are simulated in, and the editor's state: the selected
	/// mouse tool, the drawing options and whether the simulation runs.
	/// </summary>
	public class Scene
	{
		/// <summary>
		/// OpenGL's fixed pipeline has eight lights, GL_LIGHT0 to GL_LIGHT7.
		/// </summary>
		public const int MaxLights = 8;

		/// <summary>
		/// Length of one simulation step in seconds; a frame takes as many as its real time holds.
		/// </summary>
		public const float TimeStep = 0.01f;

		/// <summary>
		/// The most real time one frame catches up on, so a stall (a modal dialog) is not replayed.
		/// </summary>
		private const double MaxFrameTime = 0.1;

		private Environment environment = new Environment();
		private bool inSimulation;
		private long lastFPSCount;
		private SceneObjectList objects = new SceneObjectList();
		private Options options;
		private MouseTool selectedTool;

		private readonly Stopwatch clock = Stopwatch.StartNew();
		private double lastFrameTime;
		private double pendingTime;
		private double countStart;
		private long frameCount;

		public event StateChangedDelegate StateChanged;

		public Environment Environment
		{
			get { return environment; }
			set { environment = value; }
		}

		public bool InSimulation
		{
			get { return inSimulation; }
			set
			{
				inSimulation = value;
				OnStateChanged();
			}
		}

		/// <summary>
		/// Frames drawn in the last whole second.
		/// </summary>
		public long LastFPSCount
		{
			get { return lastFPSCount; }
			set { lastFPSCount = value; }
		}

		public SceneObjectList Objects
		{
			get { return objects; }
			set { objects = value; }
		}

		public Options Options
		{
			get { return options; }
			set
			{
				options = value;
				OnStateChanged();
			}
		}

		public MouseTool SelectedTool
		{
			get { return selectedTool; }
			set
			{
				selectedTool = value;
				OnStateChanged();
			}
		}

		private void OnStateChanged()
		{
			if (StateChanged != null)
			{
				StateChanged(this);
			}
		}

		public void ToggleOption(Options option)
		{
			Options = options ^ option;
		}

		public void Start()
		{
			InSimulation = true;
		}

		public void Stop()
		{
			InSimulation = false;
		}

		/// <summary>
		/// Removes every object and restores the default environment.
		/// </summary>
		public void Clear()
		{
			objects.Clear();
			environment = new Environment();
		}

		public void AddObject(SceneObject o)
		{
			if (o is Light && objects.FindAll(delegate(SceneObject x) { return x is Light; }).Count >= MaxLights)
			{
				throw new InvalidOperationException("A scene can hold at most " + MaxLights + " lights.");
			}
			objects.Add(o);
		}

		/// <summary>
		/// Simulates the given time in fixed steps; what is left short of a step waits for the next call.
		/// </summary>
		public void Advance(double seconds)
		{
			pendingTime += seconds;
			while (pendingTime >= TimeStep)
			{
				pendingTime -= TimeStep;
				foreach (SceneObject o in objects)
				{
					o.Step(this, TimeStep);
				}
			}
		}

		/// <summary>
		/// One frame, drawn with the camera's matrices already loaded: while simulating the objects
		/// first advance by the real time since the previous frame; frames are counted per second.
		/// </summary>
		public void Frame()
		{
			double now = clock.Elapsed.TotalSeconds;
			if (inSimulation)
			{
				Advance(Math.Min(now - lastFrameTime, MaxFrameTime));
			}
			lastFrameTime = now;

			if ((options & Options.ShowLights) != 0)
			{
				GL.Enable(EnableCap.Lighting);
				int index = 0;
				foreach (SceneObject o in objects)
				{
					if (o is Light)
					{
						((Light)o).Apply(index++);
					}
				}
				for (; index < MaxLights; index++)
				{
					GL.Disable(EnableCap.Light0 + index);
				}
			}
			else
			{
				GL.Disable(EnableCap.Lighting);
			}
			foreach (SceneObject o in objects)
			{
				o.Draw(this);
			}

			frameCount++;
			if (now - countStart >= 1)
			{
				lastFPSCount = frameCount;
				frameCount = 0;
				countStart = now;
			}
		}
	}
}
