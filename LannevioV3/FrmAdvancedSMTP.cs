/*
 * Modal dialog, shown from the constructor, that edits the SMTP fields of one account object in
 * place. The controls start from the account's values, with a port of 0 or less shown as 25. Only
 * OK writes them back and clears isCancel, so after construction the caller checks getIsCancel and
 * reads getEmailParam, which is the same object it passed in. Cancel or closing the window leaves
 * the account unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MailStore;
using Options;

namespace LannevioV3
{
	// paramètres SMTP avancés du compte (dialogue modal ouvert par le constructeur) :
	// port, authentification, identifiant et mot de passe SMTP différents de ceux du POP
	public class FrmAdvancedSMTP : Form
	{
		private ApiV3EmailParam emailParam;
		private bool isCancel;
		private NumericUpDown numericUpDownPort;
		private CheckBox checkBoxSmtpAuth;
		private CheckBox checkBoxDiffLogin;
		private TextBox textBoxUserSmtp;
		private TextBox textBoxPasswordSmtp;

		public FrmAdvancedSMTP(ApiV3EmailParam param_emailParam)
		{
			emailParam = param_emailParam;
			// Starts true, so any close other than OK counts as a cancel.
			isCancel = true;

			numericUpDownPort = new NumericUpDown();
			// The minimum stays at the default 0, so 0 can be saved; envoyer then uses port 25.
			numericUpDownPort.Maximum = 65535;
			numericUpDownPort.Value = emailParam.SmtpPort > 0 ? emailParam.SmtpPort : 25;
			checkBoxSmtpAuth = new CheckBox();
			checkBoxSmtpAuth.Text = "Le serveur SMTP demande une authentification";
			checkBoxSmtpAuth.Checked = emailParam.SmtpAuth;
			checkBoxDiffLogin = new CheckBox();
			checkBoxDiffLogin.Text = "Utiliser un identifiant différent du compte POP";
			checkBoxDiffLogin.Checked = emailParam.UseDiffSmtpLogin;
			textBoxUserSmtp = new TextBox();
			textBoxUserSmtp.Text = emailParam.UserSMTP;
			textBoxPasswordSmtp = new TextBox();
			textBoxPasswordSmtp.PasswordChar = '*';
			textBoxPasswordSmtp.Text = emailParam.PasswordSMTP;
			Label labelPort = new Label();
			labelPort.Text = "Port SMTP :";
			Label labelUser = new Label();
			labelUser.Text = "Identifiant :";
			Label labelPassword = new Label();
			labelPassword.Text = "Mot de passe :";
			Button buttonOk = new Button();
			buttonOk.Text = "OK";
			buttonOk.Click += new EventHandler(buttonOk_Click);
			Button buttonAnnuler = new Button();
			buttonAnnuler.Text = "Annuler";
			buttonAnnuler.DialogResult = DialogResult.Cancel;

			labelPort.SetBounds(12, 15, 110, 20);
			numericUpDownPort.SetBounds(130, 12, 80, 20);
			checkBoxSmtpAuth.SetBounds(12, 42, 340, 20);
			checkBoxDiffLogin.SetBounds(30, 66, 320, 20);
			labelUser.SetBounds(30, 95, 100, 20);
			textBoxUserSmtp.SetBounds(130, 92, 220, 20);
			labelPassword.SetBounds(30, 121, 100, 20);
			textBoxPasswordSmtp.SetBounds(130, 118, 220, 20);
			buttonOk.SetBounds(194, 152, 75, 23);
			buttonAnnuler.SetBounds(275, 152, 75, 23);
			checkBoxSmtpAuth.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
			checkBoxDiffLogin.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
			// Called once by hand so the enabled states match the loaded values before the dialog
			// opens.
			checkBox_CheckedChanged(null, null);

			Controls.AddRange(new Control[] { labelPort, numericUpDownPort, checkBoxSmtpAuth, checkBoxDiffLogin, labelUser, textBoxUserSmtp, labelPassword, textBoxPasswordSmtp, buttonOk, buttonAnnuler });
			AcceptButton = buttonOk;
			CancelButton = buttonAnnuler;
			ClientSize = new Size(365, 187);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			TopMost = true;
			Text = "Paramètres SMTP avancés";
			// Blocks until the dialog closes, so the results are ready when the constructor
			// returns.
			ShowDialog();
		}

		private void checkBox_CheckedChanged(object sender, EventArgs e)
		{
			// The login boxes are enabled only when authentication and a separate login are both
			// checked; with authentication unchecked, all three are disabled.
			checkBoxDiffLogin.Enabled = checkBoxSmtpAuth.Checked;
			textBoxUserSmtp.Enabled = checkBoxSmtpAuth.Checked && checkBoxDiffLogin.Checked;
			textBoxPasswordSmtp.Enabled = textBoxUserSmtp.Enabled;
		}

		// le compte n'est modifié qu'à la validation
		private void buttonOk_Click(object sender, EventArgs e)
		{
			emailParam.SmtpPort = (int)numericUpDownPort.Value;
			emailParam.SmtpAuth = checkBoxSmtpAuth.Checked;
			emailParam.UseDiffSmtpLogin = checkBoxDiffLogin.Checked;
			// User and password are saved even when their boxes are disabled, so earlier separate
			// credentials survive turning the option off.
			emailParam.UserSMTP = textBoxUserSmtp.Text;
			emailParam.PasswordSMTP = textBoxPasswordSmtp.Text;
			isCancel = false;
			Close();
		}

		public bool getIsCancel()
		{
			return isCancel;
		}

		public ApiV3EmailParam getEmailParam()
		{
			return emailParam;
		}
	}
}
