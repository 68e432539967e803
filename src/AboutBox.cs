/*
 * Builds a fixed-size modal box whose label names the program and shows the version stamped on the
 * running assembly, closed by its single OK button.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Snopy.GUI
{
	/// <summary>
	/// Names the program and its version.
	/// </summary>
	public class AboutBox : Form
	{
		public AboutBox()
		{
			Label name = new Label();
			// The version is read from the assembly's metadata at run time, so the text follows
			// each build without edits here.
			name.Text = "Snopy Project\nVersion " + Assembly.GetExecutingAssembly().GetName().Version;
			name.Location = new Point(12, 12);
			name.Size = new Size(200, 40);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point(137, 60);
			this.Controls.Add(name);
			this.Controls.Add(ok);
			// OK serves as both accept and cancel button, so Enter and Escape each close the box
			// through it.
			this.AcceptButton = ok;
			this.CancelButton = ok;
			this.ClientSize = new Size(224, 95);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "About Snopy";
		}
	}
}
