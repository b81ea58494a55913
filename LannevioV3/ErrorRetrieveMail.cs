using System;
using System.Drawing;
using System.Windows.Forms;

namespace LannevioV3
{
	// journal des erreurs de relève : Text est le contenu du journal (le titre reste celui de la fenêtre)
	public class ErrorRetrieveMail : Form
	{
		private TextBox textBoxLog;

		public ErrorRetrieveMail()
		{
			textBoxLog = new TextBox();
			textBoxLog.Multiline = true;
			textBoxLog.ReadOnly = true;
			textBoxLog.ScrollBars = ScrollBars.Vertical;
			textBoxLog.Dock = DockStyle.Fill;
			Controls.Add(textBoxLog);
			ClientSize = new Size(480, 200);
			base.Text = "Erreur de relève du courrier";
			// Closing only hides the window, so the same instance and its log survive for later
			// errors.
			FormClosing += delegate(object sender, FormClosingEventArgs e) { e.Cancel = true; Hide(); };
		}

		/// <summary>
		/// Hides Form.Text, which is why the title is set through base.Text.
		/// </summary>
		public new string Text
		{
			get { return textBoxLog.Text; }
			set { textBoxLog.Text = value; }
		}
	}
}
