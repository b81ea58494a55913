/*
 * About box that shows the executing assembly's version in a centred label and opens itself
 * modally from the constructor, so creating it blocks until it is closed.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace LannevioV3
{
	// à propos : nom et version du programme (dialogue modal ouvert par le constructeur)
	public class FrmAbout : Form
	{
		public FrmAbout()
		{
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.TextAlign = ContentAlignment.MiddleCenter;
			label.Text = string.Format("LannevioV3 {0}\r\nMessagerie sécurisée Apicrypt", Assembly.GetExecutingAssembly().GetName().Version);
			Controls.Add(label);
			ClientSize = new Size(300, 100);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "A propos de LannevioV3";
			ShowDialog();
		}
	}
}
