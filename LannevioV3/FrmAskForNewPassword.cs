/*
 * Password-change dialog with three masked boxes built in a loop; unlike FrmAdvancedSMTP, it does
 * not show itself. OK accepts only a new password of at least 8 characters that matches the
 * confirmation, then clears IsCancel. The caller reads AncienMotDePasse and NouveauMotDePasse
 * afterwards. The current password is only collected here and is not checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MailStore;
using Options;

namespace LannevioV3
{
	// demande le mot de passe actuel des boites et le nouveau deux fois (mêmes règles que FrmFirstLaunch)
	public class FrmAskForNewPassword : Form
	{
		private TextBox textBoxAncienMdp;
		private TextBox textBoxMdp;
		private TextBox textBoxConfirmeMDP;
		/// <summary>
		/// Stays true on Cancel or close, so the password properties are meaningful only when it is
		/// false.
		/// </summary>
		private bool isCancel = true;
		public bool IsCancel
		{
			get { return isCancel; }
		}
		public string AncienMotDePasse
		{
			get { return textBoxAncienMdp.Text; }
		}
		public string NouveauMotDePasse
		{
			get { return textBoxMdp.Text; }
		}

		public FrmAskForNewPassword()
		{
			string[] libelles = { "Mot de passe actuel", "Nouveau mot de passe", "Confirmation" };
			TextBox[] champs = new TextBox[3];
			for (int i = 0; i < 3; i++)
			{
				Label label = new Label();
				label.Text = libelles[i];
				// Rows are 28 pixels apart, and each label sits 3 pixels below its box's top so
				// the texts line up.
				label.SetBounds(12, 15 + 28 * i, 140, 20);
				champs[i] = new TextBox();
				champs[i].PasswordChar = '*';
				champs[i].SetBounds(160, 12 + 28 * i, 200, 20);
				Controls.Add(label);
				Controls.Add(champs[i]);
			}
			textBoxAncienMdp = champs[0];
			textBoxMdp = champs[1];
			textBoxConfirmeMDP = champs[2];
			Button buttonOk = new Button();
			buttonOk.Text = "OK";
			buttonOk.SetBounds(204, 100, 75, 23);
			buttonOk.Click += new EventHandler(buttonOk_Click);
			Button buttonAnnuler = new Button();
			buttonAnnuler.Text = "Annuler";
			buttonAnnuler.SetBounds(285, 100, 75, 23);
			buttonAnnuler.DialogResult = DialogResult.Cancel;
			Controls.Add(buttonOk);
			Controls.Add(buttonAnnuler);
			AcceptButton = buttonOk;
			CancelButton = buttonAnnuler;
			ClientSize = new Size(375, 135);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			TopMost = true;
			Text = "Changer le mot de passe";
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			// Only the length is checked: 7 characters are refused and 8 are accepted, whatever
			// they contain.
			if (textBoxMdp.Text.Length < 8)
			{
				MessageBox.Show("Mot de passe trop court");
				return;
			}
			// The confirmation must equal the new password, case included; the dialog stays open
			// otherwise.
			if (String.Compare(textBoxMdp.Text, textBoxConfirmeMDP.Text) != 0)
			{
				MessageBox.Show("Les mots de passe ne correspondent pas");
				return;
			}
			isCancel = false;
			Close();
		}
	}
}
