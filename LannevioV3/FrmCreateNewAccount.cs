/*
 * Collects a name and a data folder for a new account and writes both into the AV3Account passed
 * by the caller, but only when OK is pressed with both fields filled. Typing a name refills the
 * folder box from the document folder. After the dialog closes, the caller reads IsCancel to know
 * whether the account was changed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MailStore;
using Options;

namespace LannevioV3
{
	// nouveau compte LannevioV3 : son nom et le dossier de ses données (par défaut {dossier des documents}/{nom})
	public class FrmCreateNewAccount : Form
	{
		private AV3Account account;
		private string documentFolder;
		private TextBox textBoxNom;
		private TextBox textBoxDossier;
		/// <summary>
		/// Starts true, so closing by Annuler, Escape or the close box reports a cancel; only
		/// buttonOk_Click sets it to false.
		/// </summary>
		private bool isCancel = true;
		public bool IsCancel
		{
			get { return isCancel; }
		}

		public FrmCreateNewAccount(AV3Account param_account, string param_documentFolder)
		{
			account = param_account;
			documentFolder = param_documentFolder;

			Label labelNom = new Label();
			labelNom.Text = "Nom du compte";
			labelNom.SetBounds(12, 15, 120, 20);
			textBoxNom = new TextBox();
			textBoxNom.SetBounds(140, 12, 300, 20);
			textBoxNom.TextChanged += new EventHandler(textBoxNom_TextChanged);
			Label labelDossier = new Label();
			labelDossier.Text = "Chemin des données";
			labelDossier.SetBounds(12, 43, 120, 20);
			textBoxDossier = new TextBox();
			textBoxDossier.SetBounds(140, 40, 300, 20);
			Button buttonOk = new Button();
			buttonOk.Text = "OK";
			buttonOk.SetBounds(284, 75, 75, 23);
			buttonOk.Click += new EventHandler(buttonOk_Click);
			Button buttonAnnuler = new Button();
			buttonAnnuler.Text = "Annuler";
			buttonAnnuler.SetBounds(365, 75, 75, 23);
			buttonAnnuler.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { labelNom, textBoxNom, labelDossier, textBoxDossier, buttonOk, buttonAnnuler });
			AcceptButton = buttonOk;
			CancelButton = buttonAnnuler;
			ClientSize = new Size(455, 110);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			TopMost = true;
			Text = "Nouveau compte";
		}

		private void textBoxNom_TextChanged(object sender, EventArgs e)
		{
			// Rebuilds the folder on each keystroke and overwrites any manual edit: name "Cabinet"
			// under "D:\Docs" gives "D:\Docs\Cabinet". A name holding a character that is invalid
			// in a path blanks the folder, and OK then refuses.
			textBoxDossier.Text = textBoxNom.Text.IndexOfAny(Path.GetInvalidPathChars()) < 0 ? Path.Combine(documentFolder, textBoxNom.Text.Trim()) : "";
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			if (textBoxNom.Text.Trim().Length == 0 || textBoxDossier.Text.Trim().Length == 0)
			{
				MessageBox.Show("Le nom du compte et le chemin des données sont obligatoires");
				return;
			}
			// The account object is changed here only, after validation, so a cancelled dialog
			// leaves it untouched.
			account.AccountName = textBoxNom.Text.Trim();
			account.AccountBaseFolder = textBoxDossier.Text.Trim();
			isCancel = false;
			Close();
		}
	}
}
