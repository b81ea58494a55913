/*
 * Fixed, centred window with one centred label and no control box, so it offers no title-bar
 * button to close it while compaction runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LannevioV3
{
	// affichée pendant le compactage des boites
	public class FormComptactMbox : Form
	{
		public FormComptactMbox()
		{
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.TextAlign = ContentAlignment.MiddleCenter;
			label.Text = "Compactage des boites en cours";
			Controls.Add(label);
			ClientSize = new Size(280, 60);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Compactage";
		}
	}
}
