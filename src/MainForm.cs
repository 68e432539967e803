/*
 * Hosts a ViewGL control bound to a single Scene and turns menu and toolbar clicks into Scene
 * calls: tool selection, adding objects, start and stop, and option toggles. The Scene raises
 * StateChanged, and glViewSceneStateChanged rebuilds every button's checked and enabled state from
 * the scene, so handlers mostly leave button state alone. A one-second timer copies the scene's
 * FPS count into the status bar. Once the form is shown, a loop redraws the view continuously
 * until the form is disposed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Snopy.GFX.Scene;
using Snopy.GFX.Controls;
using Snopy.GFX.Scene.Objects;

namespace Snopy.GUI
{
    public class MainForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private ViewGL glView;
        private ToolStripStatusLabel lbFPSStatus;
        private Timer timer;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStrip toolStrip1;
        private ToolStripButton tbToolHang;
        private ToolStripButton tbToolMove;
        private ToolStripButton tbAddCube;
        private ToolStripButton tbToolForce;
        private ToolStripButton tbAddSphere;
        private ToolStripButton tbToolRay;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tbStart;
        private ToolStripButton tbStop;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton tbShowLights;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripButton tbAddCloth;
        private ToolStripMenuItem mnNewScene;
        private ToolStripButton tbShowRays;
        private ToolStripButton tbShowPins;
        private ToolStripButton tbAddLight;
        private ToolStripButton tbToolDelete;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tbScreenShot;

        /// <summary>
        /// Disposing components also disposes the timer created with it, which stops the FPS ticks.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout; it also creates the Scene, with ShowLights and ShowPins set, and
        /// assigns it to glView.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
            System.Windows.Forms.StatusStrip statusStrip;
            System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
            System.Windows.Forms.MenuStrip menuStrip;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            Snopy.GFX.Scene.Scene scene1 = new Snopy.GFX.Scene.Scene();
            Snopy.GFX.Scene.SceneObjectList sceneObjectList1 = new Snopy.GFX.Scene.SceneObjectList();
            this.lbFPSStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnNewScene = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tbAddCloth = new System.Windows.Forms.ToolStripButton();
            this.tbAddCube = new System.Windows.Forms.ToolStripButton();
            this.tbAddSphere = new System.Windows.Forms.ToolStripButton();
            this.tbAddLight = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tbToolMove = new System.Windows.Forms.ToolStripButton();
            this.tbToolHang = new System.Windows.Forms.ToolStripButton();
            this.tbToolForce = new System.Windows.Forms.ToolStripButton();
            this.tbToolRay = new System.Windows.Forms.ToolStripButton();
            this.tbToolDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tbStart = new System.Windows.Forms.ToolStripButton();
            this.tbStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tbShowLights = new System.Windows.Forms.ToolStripButton();
            this.tbShowRays = new System.Windows.Forms.ToolStripButton();
            this.tbShowPins = new System.Windows.Forms.ToolStripButton();
            this.glView = new Snopy.GFX.Controls.ViewGL();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbScreenShot = new System.Windows.Forms.ToolStripButton();
            toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            statusStrip = new System.Windows.Forms.StatusStrip();
            toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            menuStrip = new System.Windows.Forms.MenuStrip();
            statusStrip.SuspendLayout();
            menuStrip.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripStatusLabel1
            // 
            toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            toolStripStatusLabel1.Size = new System.Drawing.Size(25, 13);
            toolStripStatusLabel1.Text = "FPS";
            // 
            // statusStrip
            // 
            statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            toolStripStatusLabel1,
            this.lbFPSStatus,
            toolStripStatusLabel2});
            statusStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            statusStrip.Location = new System.Drawing.Point(0, 582);
            statusStrip.Name = "statusStrip";
            statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            statusStrip.Size = new System.Drawing.Size(600, 18);
            statusStrip.SizingGrip = false;
            statusStrip.TabIndex = 2;
            statusStrip.Text = "statusStrip";
            // 
            // lbFPSStatus
            // 
            this.lbFPSStatus.AutoSize = false;
            this.lbFPSStatus.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.lbFPSStatus.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.lbFPSStatus.Name = "lbFPSStatus";
            this.lbFPSStatus.Size = new System.Drawing.Size(30, 13);
            this.lbFPSStatus.Text = "0";
            // 
            // toolStripStatusLabel2
            // 
            toolStripStatusLabel2.AutoSize = false;
            toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            toolStripStatusLabel2.Size = new System.Drawing.Size(10, 13);
            // 
            // menuStrip
            // 
            menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            menuStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            menuStrip.Location = new System.Drawing.Point(0, 0);
            menuStrip.Name = "menuStrip";
            menuStrip.Size = new System.Drawing.Size(600, 21);
            menuStrip.TabIndex = 3;
            menuStrip.Text = "menuStrip1";
            menuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip_ItemClicked);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnNewScene,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 17);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // mnNewScene
            // 
            this.mnNewScene.Name = "mnNewScene";
            this.mnNewScene.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.mnNewScene.Size = new System.Drawing.Size(152, 22);
            this.mnNewScene.Text = "&New";
            this.mnNewScene.Click += new System.EventHandler(this.mnNewScene_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 17);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbAddCloth,
            this.tbAddCube,
            this.tbAddSphere,
            this.tbAddLight,
            this.toolStripSeparator2,
            this.tbToolMove,
            this.tbToolHang,
            this.tbToolForce,
            this.tbToolRay,
            this.tbToolDelete,
            this.toolStripSeparator3,
            this.tbStart,
            this.tbStop,
            this.toolStripSeparator4,
            this.tbShowLights,
            this.tbShowRays,
            this.tbShowPins,
            this.toolStripSeparator1,
            this.tbScreenShot});
            this.toolStrip1.Location = new System.Drawing.Point(0, 21);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(600, 25);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tbAddCloth
            // 
            this.tbAddCloth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbAddCloth.Image = ((System.Drawing.Image)(resources.GetObject("tbAddCloth.Image")));
            this.tbAddCloth.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbAddCloth.Name = "tbAddCloth";
            this.tbAddCloth.Size = new System.Drawing.Size(23, 22);
            this.tbAddCloth.Text = "Add Cloth";
            this.tbAddCloth.Click += new System.EventHandler(this.tbAddCloth_Click);
            // 
            // tbAddCube
            // 
            this.tbAddCube.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbAddCube.Image = ((System.Drawing.Image)(resources.GetObject("tbAddCube.Image")));
            this.tbAddCube.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbAddCube.Name = "tbAddCube";
            this.tbAddCube.Size = new System.Drawing.Size(23, 22);
            this.tbAddCube.Text = "toolStripButton3";
            this.tbAddCube.ToolTipText = "Add Cube";
            this.tbAddCube.Click += new System.EventHandler(this.tbAddCube_Click);
            // 
            // tbAddSphere
            // 
            this.tbAddSphere.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbAddSphere.Image = ((System.Drawing.Image)(resources.GetObject("tbAddSphere.Image")));
            this.tbAddSphere.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbAddSphere.Name = "tbAddSphere";
            this.tbAddSphere.Size = new System.Drawing.Size(23, 22);
            this.tbAddSphere.Text = "toolStripButton5";
            this.tbAddSphere.ToolTipText = "Add Sphere";
            this.tbAddSphere.Click += new System.EventHandler(this.tbAddSphere_Click);
            // 
            // tbAddLight
            // 
            this.tbAddLight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbAddLight.Image = ((System.Drawing.Image)(resources.GetObject("tbAddLight.Image")));
            this.tbAddLight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbAddLight.Name = "tbAddLight";
            this.tbAddLight.Size = new System.Drawing.Size(23, 22);
            this.tbAddLight.Text = "Add Light";
            this.tbAddLight.Click += new System.EventHandler(this.tbAddLight_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tbToolMove
            // 
            this.tbToolMove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbToolMove.Image = ((System.Drawing.Image)(resources.GetObject("tbToolMove.Image")));
            this.tbToolMove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbToolMove.Name = "tbToolMove";
            this.tbToolMove.Size = new System.Drawing.Size(23, 22);
            this.tbToolMove.Text = "toolStripButton2";
            this.tbToolMove.ToolTipText = "Move";
            this.tbToolMove.Click += new System.EventHandler(this.tbToolMove_Click);
            // 
            // tbToolHang
            // 
            this.tbToolHang.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbToolHang.Image = ((System.Drawing.Image)(resources.GetObject("tbToolHang.Image")));
            this.tbToolHang.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.tbToolHang.Name = "tbToolHang";
            this.tbToolHang.Size = new System.Drawing.Size(23, 22);
            this.tbToolHang.Text = "toolStripButton1";
            this.tbToolHang.ToolTipText = "Pin";
            this.tbToolHang.Click += new System.EventHandler(this.tbToolHang_Click);
            // 
            // tbToolForce
            // 
            this.tbToolForce.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbToolForce.Image = ((System.Drawing.Image)(resources.GetObject("tbToolForce.Image")));
            this.tbToolForce.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbToolForce.Name = "tbToolForce";
            this.tbToolForce.Size = new System.Drawing.Size(23, 22);
            this.tbToolForce.Text = "toolStripButton4";
            this.tbToolForce.ToolTipText = "User Force";
            this.tbToolForce.Click += new System.EventHandler(this.tbToolForce_Click);
            // 
            // tbToolRay
            // 
            this.tbToolRay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbToolRay.Image = ((System.Drawing.Image)(resources.GetObject("tbToolRay.Image")));
            this.tbToolRay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbToolRay.Name = "tbToolRay";
            this.tbToolRay.Size = new System.Drawing.Size(23, 22);
            this.tbToolRay.Text = "toolStripButton6";
            this.tbToolRay.ToolTipText = "User Force (Ray)";
            this.tbToolRay.Click += new System.EventHandler(this.tbToolRay_Click);
            // 
            // tbToolDelete
            // 
            this.tbToolDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbToolDelete.Image = ((System.Drawing.Image)(resources.GetObject("tbToolDelete.Image")));
            this.tbToolDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbToolDelete.Name = "tbToolDelete";
            this.tbToolDelete.Size = new System.Drawing.Size(23, 22);
            this.tbToolDelete.Text = "Delete Object";
            this.tbToolDelete.Click += new System.EventHandler(this.tbDeleteObject_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tbStart
            // 
            this.tbStart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbStart.Image = ((System.Drawing.Image)(resources.GetObject("tbStart.Image")));
            this.tbStart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbStart.Name = "tbStart";
            this.tbStart.Size = new System.Drawing.Size(23, 22);
            this.tbStart.Text = "toolStripButton1";
            this.tbStart.ToolTipText = "Start Simulation";
            this.tbStart.Click += new System.EventHandler(this.tbStart_Click);
            // 
            // tbStop
            // 
            this.tbStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbStop.Image = ((System.Drawing.Image)(resources.GetObject("tbStop.Image")));
            this.tbStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbStop.Name = "tbStop";
            this.tbStop.Size = new System.Drawing.Size(23, 22);
            this.tbStop.Text = "toolStripButton2";
            this.tbStop.ToolTipText = "Stop Simulation";
            this.tbStop.Click += new System.EventHandler(this.tbStop_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // tbShowLights
            // 
            this.tbShowLights.Checked = true;
            this.tbShowLights.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tbShowLights.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbShowLights.Image = ((System.Drawing.Image)(resources.GetObject("tbShowLights.Image")));
            this.tbShowLights.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbShowLights.Name = "tbShowLights";
            this.tbShowLights.Size = new System.Drawing.Size(23, 22);
            this.tbShowLights.Text = "toolStripButton1";
            this.tbShowLights.ToolTipText = "Lighting";
            this.tbShowLights.Click += new System.EventHandler(this.tbLights_Click);
            // 
            // tbShowRays
            // 
            this.tbShowRays.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbShowRays.Image = ((System.Drawing.Image)(resources.GetObject("tbShowRays.Image")));
            this.tbShowRays.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbShowRays.Name = "tbShowRays";
            this.tbShowRays.Size = new System.Drawing.Size(23, 22);
            this.tbShowRays.Text = "Show Rays";
            this.tbShowRays.Click += new System.EventHandler(this.tbShowRays_Click);
            // 
            // tbShowPins
            // 
            this.tbShowPins.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbShowPins.Image = ((System.Drawing.Image)(resources.GetObject("tbShowPins.Image")));
            this.tbShowPins.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.tbShowPins.Name = "tbShowPins";
            this.tbShowPins.Size = new System.Drawing.Size(23, 22);
            this.tbShowPins.Text = "Show Pins";
            this.tbShowPins.Click += new System.EventHandler(this.tbShowPins_Click);
            // 
            // glView
            // 
            this.glView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.glView.Location = new System.Drawing.Point(0, 0);
            this.glView.Name = "glView";
            scene1.Environment = null;
            scene1.InSimulation = false;
            scene1.LastFPSCount = ((long)(0));
            scene1.Objects = sceneObjectList1;
            scene1.Options = ((Snopy.GFX.Scene.Options)((Snopy.GFX.Scene.Options.ShowLights | Snopy.GFX.Scene.Options.ShowPins)));
            scene1.SelectedTool = Snopy.GFX.Scene.MouseTool.None;
            this.glView.Scene = scene1;
            this.glView.Size = new System.Drawing.Size(600, 600);
            this.glView.TabIndex = 1;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tbScreenShot
            // 
            this.tbScreenShot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbScreenShot.Image = ((System.Drawing.Image)(resources.GetObject("tbScreenShot.Image")));
            this.tbScreenShot.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbScreenShot.Name = "tbScreenShot";
            this.tbScreenShot.Size = new System.Drawing.Size(23, 22);
            this.tbScreenShot.Text = "toolStripButton2";
            this.tbScreenShot.Click += new System.EventHandler(this.tbScreenShot_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 600);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(statusStrip);
            this.Controls.Add(menuStrip);
            this.Controls.Add(this.glView);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = menuStrip;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Snopy Project";
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            menuStrip.ResumeLayout(false);
            menuStrip.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		public MainForm ()
		{
			// Must run first, because glView and its Scene only exist after this call.
			InitializeComponent();

			// Register a delegate for StateChanged
			glView.Scene.StateChanged += new Snopy.GFX.Scene.StateChangedDelegate(glViewSceneStateChanged);
		}

        /// <summary>
        /// Interval is 1000 ms, so the label shows whatever value the Scene last stored, refreshed
        /// once per second.
        /// </summary>
        private void timer_Tick(object sender, System.EventArgs e)
        {
            lbFPSStatus.Text = glView.Scene.LastFPSCount.ToString ();
        }

		private void MainForm_Shown(object sender, System.EventArgs e)
		{
            // Starts from an empty scene before rendering begins.
            glView.Scene.Clear();
            // This handler does not return while the form is alive; Refresh forces a redraw each
            // pass. DoEvents keeps clicks, menus and timer ticks working inside the loop. Close
            // leads to disposal, which ends it.
            while (!IsDisposed)
            {
                glView.Refresh();
                Application.DoEvents();
            }
		}

		private void moveToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
            glView.Scene.SelectedTool = Snopy.GFX.Scene.MouseTool.Move;
		}

		private void hangToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
            glView.Scene.SelectedTool = Snopy.GFX.Scene.MouseTool.Pin;
		}

		private void tbToolMove_Click(object sender, System.EventArgs e)
		{
            glView.Scene.SelectedTool = Snopy.GFX.Scene.MouseTool.Move;
    	}

		private void tbToolHang_Click(object sender, System.EventArgs e)
		{
            glView.Scene.SelectedTool = Snopy.GFX.Scene.MouseTool.Pin;
   		}

		private void tbToolForce_Click(object sender, System.EventArgs e)
		{
            glView.Scene.SelectedTool = Snopy.GFX.Scene.MouseTool.AddForce;
		}

		private void tbToolRay_Click(object sender, System.EventArgs e)
		{
            glView.Scene.SelectedTool = Snopy.GFX.Scene.MouseTool.AddForceRay;
		}

		/// <summary>
		/// Each tool button is checked only when its tool is the selected one, so at most one is
		/// checked. Option buttons test their flag with a bitwise AND; note that tbShowRays follows
		/// ShowPoints.
		/// </summary>
		private void glViewSceneStateChanged(object sender)
		{
            tbToolMove.Checked = glView.Scene.SelectedTool == Snopy.GFX.Scene.MouseTool.Move;
            tbToolHang.Checked = glView.Scene.SelectedTool == Snopy.GFX.Scene.MouseTool.Pin;
            tbToolForce.Checked = glView.Scene.SelectedTool == Snopy.GFX.Scene.MouseTool.AddForce;
            tbToolRay.Checked = glView.Scene.SelectedTool == Snopy.GFX.Scene.MouseTool.AddForceRay;
            tbToolDelete.Checked = glView.Scene.SelectedTool == Snopy.GFX.Scene.MouseTool.Delete;

            // If running, can not add objects
            tbAddCloth.Enabled = !glView.Scene.InSimulation;
            // Stop is the inverse of these, so exactly one of Start and Stop is enabled at any
            // time.
            tbAddCube.Enabled = !glView.Scene.InSimulation;
            tbAddSphere.Enabled = !glView.Scene.InSimulation;
            tbAddLight.Enabled = !glView.Scene.InSimulation;
            tbToolDelete.Enabled = !glView.Scene.InSimulation;
            tbStart.Enabled = !glView.Scene.InSimulation;
            tbStop.Enabled = glView.Scene.InSimulation;
            tbShowRays.Checked = (glView.Scene.Options & Snopy.GFX.Scene.Options.ShowPoints) > 0;
            tbShowLights.Checked = (glView.Scene.Options & Snopy.GFX.Scene.Options.ShowLights) > 0;
            tbShowPins.Checked = (glView.Scene.Options & Snopy.GFX.Scene.Options.ShowPins) > 0;
        }

		private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Close ();
		}

		private void tbLights_Click(object sender, System.EventArgs e)
		{
            // The button's Checked state is not set here; glViewSceneStateChanged derives it from
            // the scene's Options.
            glView.Scene.ToggleOption(Options.ShowLights);
		}

		private void tbStart_Click(object sender, System.EventArgs e)
		{
            glView.Scene.Start();
		}

        private void tbStop_Click(object sender, System.EventArgs e)
		{
            glView.Scene.Stop();
		}

		private void tbAddCube_Click(object sender, System.EventArgs e)
		{
            // A null result is treated as nothing to add; otherwise the object is added and the
            // Move tool is selected.
            SceneObject newObject = AddCube.Execute();
            if (newObject != null)
            {
                glView.Scene.AddObject(newObject);
                glView.Scene.SelectedTool = Snopy.GFX.Scene.MouseTool.Move;
            }
		}

		private void tbAddSphere_Click(object sender, System.EventArgs e)
		{
            SceneObject newObject = AddSphere.Execute();
            if (newObject != null)
            {
                glView.Scene.AddObject(newObject);
                glView.Scene.SelectedTool = Snopy.GFX.Scene.MouseTool.Move;
            }
		}

		private void tbAddCloth_Click(object sender, System.EventArgs e)
		{
            SceneObject newObject = AddCloth.Execute();
            if (newObject != null)
            {
                glView.Scene.AddObject(newObject);
                glView.Scene.SelectedTool = Snopy.GFX.Scene.MouseTool.Move;
            }
		}

		private void mnNewScene_Click(object sender, System.EventArgs e)
		{
            // Clears the objects first, then leaves simulation mode.
            glView.Scene.Clear();
            glView.Scene.Stop();
		}

		private void tbShowRays_Click(object sender, System.EventArgs e)
		{
            glView.Scene.ToggleOption(Options.ShowPoints);
		}

		private void tbShowPins_Click(object sender, System.EventArgs e)
		{
            glView.Scene.ToggleOption(Options.ShowPins);
		}

		private void tbDeleteObject_Click(object sender, System.EventArgs e)
		{
            glView.Scene.SelectedTool = MouseTool.Delete;
		}

		private void tbAddLight_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// Adds a light at a default-constructed Float3; any exception is shown in an error
				// box instead of propagating.
				glView.Scene.AddObject(new Light(new Snopy.GFX.Common.Float3()));
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// ShowDialog does not dispose a modal form, so it is disposed explicitly after it
			// closes.
			AboutBox a = new AboutBox();
			a.ShowDialog();
			a.Dispose();
		}

		private void menuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
		}

		private void tbScreenShot_Click(object sender, System.EventArgs e)
		{
			// Always writes to the same fixed path, so each click overwrites the previous capture.
			glView.TakeScreenShot ("c:\\1.bmp");	
		}
	}
}
