/*
 * Window showing an error text read-only in a multiline box that fills it, above an OK button that
 * closes it with DialogResult.OK and also answers the Enter key.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LannevioV3
{
	// affichage d'une erreur de boite aux lettres
	public class ErrorForm : Form
	{
		public ErrorForm(string message)
		{
			TextBox textBoxMessage = new TextBox();
			textBoxMessage.Multiline = true;
			textBoxMessage.ReadOnly = true;
			textBoxMessage.Dock = DockStyle.Fill;
			textBoxMessage.Text = message;
			Button buttonOk = new Button();
			buttonOk.Text = "OK";
			buttonOk.Dock = DockStyle.Bottom;
			buttonOk.DialogResult = DialogResult.OK;
			Controls.Add(textBoxMessage);
			Controls.Add(buttonOk);
			AcceptButton = buttonOk;
			ClientSize = new Size(400, 160);
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Erreur LannevioV3";
		}
	}
}
