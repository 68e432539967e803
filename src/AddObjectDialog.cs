using System;
using System.Drawing;
using System.Windows.Forms;

namespace Snopy.GUI
{
	/// <summary>
	/// The small modal dialog behind AddCloth, AddCube and AddSphere: a numeric field for each
	/// size, with OK and Cancel.
	/// </summary>
	public class AddObjectDialog : Form
	{
		private int nextTop = 12;

		protected AddObjectDialog(string title)
		{
			this.Text = title;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>
		/// Adds a labelled field; its minimum keeps the size valid.
		/// </summary>
		protected NumericUpDown AddField(string label, decimal value, decimal minimum, decimal maximum, int decimalPlaces)
		{
			Label caption = new Label();
			caption.Text = label;
			caption.Location = new Point(12, nextTop + 2);
			caption.AutoSize = true;
			NumericUpDown field = new NumericUpDown();
			field.Location = new Point(130, nextTop);
			field.Width = 80;
			field.DecimalPlaces = decimalPlaces;
			field.Increment = decimalPlaces > 0 ? 0.1m : 1;
			field.Minimum = minimum;
			field.Maximum = maximum;
			field.Value = value;
			this.Controls.Add(caption);
			this.Controls.Add(field);
			nextTop += 28;
			return field;
		}

		/// <summary>
		/// Shows the dialog modally; true when it was answered with OK.
		/// </summary>
		protected bool Ask()
		{
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Location = new Point(54, nextTop + 8);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.Location = new Point(135, nextTop + 8);
			this.Controls.Add(ok);
			this.Controls.Add(cancel);
			this.AcceptButton = ok;
			this.CancelButton = cancel;
			this.ClientSize = new Size(222, nextTop + 43);
			return ShowDialog() == DialogResult.OK;
		}
	}
}
