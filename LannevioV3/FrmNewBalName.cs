/*
 * Asks for the name of a new mailbox. The constructor shows the dialog modally and records whether
 * OK closed it; the caller then reads getIsCancel and getNomBal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LannevioV3
{
	// demande le nom d'une nouvelle boite (dialogue modal ouvert par le constructeur)
	public class FrmNewBalName : Form
	{
		private TextBox textBoxNom;
		private bool isCancel;

		public FrmNewBalName()
		{
			Label label = new Label();
			label.Text = "Nom de la nouvelle boite :";
			label.Location = new Point(10, 12);
			label.AutoSize = true;
			textBoxNom = new TextBox();
			textBoxNom.Location = new Point(10, 35);
			textBoxNom.Width = 260;
			Button buttonOk = new Button();
			buttonOk.Text = "OK";
			buttonOk.Location = new Point(110, 70);
			buttonOk.DialogResult = DialogResult.OK;
			Button buttonCancel = new Button();
			buttonCancel.Text = "Annuler";
			buttonCancel.Location = new Point(195, 70);
			buttonCancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { label, textBoxNom, buttonOk, buttonCancel });
			AcceptButton = buttonOk;
			CancelButton = buttonCancel;
			ClientSize = new Size(285, 105);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Nouvelle boite";
			// Any close other than OK counts as cancelled, including the close box; OK with an
			// empty box still gives false here and an empty name.
			isCancel = ShowDialog() != DialogResult.OK;
		}

		public bool getIsCancel()
		{
			return isCancel;
		}

		public string getNomBal()
		{
			// Leading and trailing spaces are removed.
			return textBoxNom.Text.Trim();
		}
	}
}
