/*
 * Imports every .eml file found under a chosen folder and its subfolders into the inbox, showing
 * progress. The constructor opens the dialog modally. The import itself starts from the Shown
 * event, so the window is already visible while files are read. The OK button, the only way to
 * close the window, is enabled at the end.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MailStore;
using Options;

namespace LannevioV3
{
	// importation des messages de LannevioV1 (fichiers .eml de son dossier) dans la boite d'entrée ;
	// modale dès sa construction
	public class FrmImportOldLannevio : Form
	{
		private MailGestWrapper inbox;
		private Label labelText;
		private ProgressBar progressBar;
		private Button buttonOk;

		public FrmImportOldLannevio(MailGestWrapper param_inbox)
		{
			inbox = param_inbox;
			labelText = new Label();
			labelText.Location = new Point(10, 12);
			labelText.Size = new Size(360, 20);
			progressBar = new ProgressBar();
			progressBar.Location = new Point(10, 40);
			progressBar.Width = 360;
			buttonOk = new Button();
			buttonOk.Text = "OK";
			buttonOk.Location = new Point(295, 75);
			buttonOk.DialogResult = DialogResult.OK;
			buttonOk.Enabled = false;
			Controls.AddRange(new Control[] { labelText, progressBar, buttonOk });
			AcceptButton = buttonOk;
			ClientSize = new Size(380, 110);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Importation des messages de LannevioV1";
			Shown += new EventHandler(importer);
			ShowDialog();
		}

		void importer(object sender, EventArgs e)
		{
			FolderBrowserDialog d = new FolderBrowserDialog();
			d.Description = "Dossier des messages de LannevioV1";
			// Cancelling the folder choice closes the dialog without importing.
			if (d.ShowDialog() != DialogResult.OK)
			{
				Close();
				return;
			}
			string[] fichiers = Directory.GetFiles(d.SelectedPath, "*.eml", SearchOption.AllDirectories);
			int n = 0;
			for (int i = 0; i < fichiers.Length; i++)
			{
				labelText.Text = string.Format("Importation du message {0} sur {1}", i + 1, fichiers.Length);
				// Percent of files already done: with 4 files the bar shows 0, 25, 50 and 75, then
				// 100 after the loop; an empty folder skips the loop.
				progressBar.Value = i * 100 / fichiers.Length;
				// Lets the label and the bar repaint, since the loop runs on the UI thread.
				Application.DoEvents();
				string eml = EmailWrapper.versTexte(File.ReadAllBytes(fichiers[i]));
				EmailWrapper mail = new EmailWrapper(true);
				// A file counts only when it parses and the inbox accepts it; failures are skipped
				// without a message.
				if (mail.initFromEml(eml, eml.Length) == 0 && inbox.putEmail(mail) == 0)
					n++;
				mail.Dispose();
			}
			progressBar.Value = 100;
			labelText.Text = string.Format("{0} message(s) importé(s) dans la boite d'entrée", n);
			buttonOk.Enabled = true;
		}
	}
}
