/*
 * Composition window built by hand: To and Cc finder controls are fed from the address book and
 * directory options, and the body starts with the signature file. Sending parses the recipients,
 * optionally encrypts the body and each attachment through the crypt wrapper, sends over SMTP with
 * envoyer, then stores a copy with status 1 in the outbox and raises onEmailSent. Any failure on
 * the way shows a message box and leaves the window open. envoyer is also reused by the self-test.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ControlLannevioV3;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using MailStore;
using Options;

namespace LannevioV3
{
	public delegate void EmailSentHandler();

	public class EmailComposer : Form
	{
		private EmailCryptUtilsWindowsWrapper unCrypt;
		private GestionOption option;
		private ApiV3EmailParam account;
		private MailGestWrapper outbox;
		private AddressBookWrapper addressBook;
		private string signatureFilePath;
		private string userWorkFolder;
		private controlEmailFinder controlEmailFinderTo;
		private controlEmailFinder controlEmailFinderCc;
		private TextBox textBoxSubject;
		private TextBox textBoxBody;
		private ListBox listBoxPJ;
		private CheckBox checkBoxApicrypt;

		// prévient MainWindow qu'un message est parti (rafraîchit la vue)
		public event EmailSentHandler onEmailSent;

		public EmailComposer(EmailCryptUtilsWindowsWrapper param_unCrypt, GestionOption param_option, ApiV3EmailParam param_account, MailGestWrapper param_outbox, AddressBookWrapper param_addressBook, string param_signatureFilePath, string param_userWorkFolder)
		{
			unCrypt = param_unCrypt;
			option = param_option;
			account = param_account;
			outbox = param_outbox;
			addressBook = param_addressBook;
			signatureFilePath = param_signatureFilePath;
			userWorkFolder = param_userWorkFolder;

			// destinataires : carnet d'adresses en liste d'auto-complétion, annuaire en ligne des options
			string[] emails = new string[addressBook.getContactCount()];
			// Contact names are read but dropped; only the addresses, filled by reference, feed
			// the auto-complete list.
			for (int i = 0; i < emails.Length; i++)
			{
				string nom = "";
				addressBook.getContact(i, ref nom, ref emails[i]);
			}
			ApiV3AnnuOptions annu = option.ImportAnnuOptions;
			controlEmailFinderTo = new controlEmailFinder();
			controlEmailFinderCc = new controlEmailFinder();
			foreach (controlEmailFinder c in new controlEmailFinder[] { controlEmailFinderTo, controlEmailFinderCc })
			{
				c.setAutoCompleteList(emails);
				c.LdapServer = annu.LdapAnnu;
				// The base DN depends on proxy mode; server and LDAP use are taken from the same
				// options for both fields.
				c.BaseDn = option.ParamApicrypt.ProxyMode ? annu.BaseDNProxy : annu.BaseDNNoProxy;
				c.UseLdap = annu.UseLdap;
				c.AutoSize = false;
			}
			textBoxSubject = new TextBox();
			checkBoxApicrypt = new CheckBox();
			checkBoxApicrypt.Text = "Chiffrer avec Apicrypt";
			checkBoxApicrypt.AutoSize = true;
			checkBoxApicrypt.Checked = option.ParamApicrypt.DefaultSignApi;
			textBoxBody = new TextBox();
			textBoxBody.Multiline = true;
			textBoxBody.ScrollBars = ScrollBars.Vertical;
			textBoxBody.AcceptsReturn = true;
			// With a signature file present, the body starts with two line breaks followed by the
			// signature text.
			if (File.Exists(signatureFilePath))
				textBoxBody.Text = "\r\n\r\n" + File.ReadAllText(signatureFilePath);
			listBoxPJ = new ListBox();
			Button buttonAddPJ = new Button();
			buttonAddPJ.Text = "Ajouter...";
			buttonAddPJ.Click += new EventHandler(buttonAddPJ_Click);
			Button buttonRemovePJ = new Button();
			buttonRemovePJ.Text = "Retirer";
			buttonRemovePJ.Click += new EventHandler(buttonRemovePJ_Click);
			Button buttonSend = new Button();
			buttonSend.Text = "Envoyer";
			buttonSend.Click += new EventHandler(buttonSend_Click);

			ClientSize = new Size(630, 500);
			// Top controls stretch with the width, bottom ones stay pinned to the lower edge, and
			// the body grows in both directions.
			AnchorStyles haut = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, bas = AnchorStyles.Bottom | AnchorStyles.Left;
			placer(etiquette("À :"), 10, 13, 55, 20, AnchorStyles.Top | AnchorStyles.Left);
			placer(controlEmailFinderTo, 70, 6, 550, 30, haut);
			placer(etiquette("Cc :"), 10, 43, 55, 20, AnchorStyles.Top | AnchorStyles.Left);
			placer(controlEmailFinderCc, 70, 36, 550, 30, haut);
			placer(etiquette("Objet :"), 10, 72, 55, 20, AnchorStyles.Top | AnchorStyles.Left);
			placer(textBoxSubject, 73, 69, 544, 20, haut);
			placer(checkBoxApicrypt, 73, 96, 200, 20, AnchorStyles.Top | AnchorStyles.Left);
			placer(textBoxBody, 10, 122, 610, 240, haut | AnchorStyles.Bottom);
			placer(etiquette("Pièces jointes :"), 10, 370, 150, 20, bas);
			placer(listBoxPJ, 10, 390, 480, 64, bas | AnchorStyles.Right);
			placer(buttonAddPJ, 500, 390, 120, 25, AnchorStyles.Bottom | AnchorStyles.Right);
			placer(buttonRemovePJ, 500, 420, 120, 25, AnchorStyles.Bottom | AnchorStyles.Right);
			placer(buttonSend, 500, 462, 120, 28, AnchorStyles.Bottom | AnchorStyles.Right);
			StartPosition = FormStartPosition.CenterScreen;
			// Moving the window makes both finders reposition their suggestion popups.
			LocationChanged += delegate { controlEmailFinderTo.windowMove(); controlEmailFinderCc.windowMove(); };
		}

		private static Label etiquette(string texte)
		{
			Label label = new Label();
			label.Text = texte;
			return label;
		}

		private void placer(Control c, int x, int y, int largeur, int hauteur, AnchorStyles ancrage)
		{
			c.SetBounds(x, y, largeur, hauteur);
			c.Anchor = ancrage;
			Controls.Add(c);
		}

		public void setWindowsTitle(string title)
		{
			Text = title;
		}

		// préremplit le message (réponse, transfert) ; body s'ajoute à la signature, pj sont des fichiers
		public void setEmail(string to, string subject, string body, string[] pj)
		{
			controlEmailFinderTo.Text = to;
			textBoxSubject.Text = subject;
			// Appended, so reply or forward text comes after any preloaded signature.
			textBoxBody.Text += body;
			listBoxPJ.Items.AddRange(pj);
		}

		void buttonAddPJ_Click(object sender, EventArgs e)
		{
			OpenFileDialog open = new OpenFileDialog();
			open.Multiselect = true;
			if (open.ShowDialog() == DialogResult.OK)
				listBoxPJ.Items.AddRange(open.FileNames);
		}

		void buttonRemovePJ_Click(object sender, EventArgs e)
		{
			if (listBoxPJ.SelectedIndex >= 0)
				listBoxPJ.Items.RemoveAt(listBoxPJ.SelectedIndex);
		}

		// envoi : message MimeKit, chiffré par Apicrypt si demandé, copie dans Sortie
		void buttonSend_Click(object sender, EventArgs e)
		{
			MimeMessage message = new MimeMessage();
			message.From.Add(new MailboxAddress(account.Nom, account.MailFrom));
			InternetAddressList a, cc;
			// Semicolons become commas so both separators work; a field that fails to parse counts
			// as empty rather than stopping the send.
			if (!InternetAddressList.TryParse(controlEmailFinderTo.Text.Replace(';', ','), out a))
				a = new InternetAddressList();
			if (!InternetAddressList.TryParse(controlEmailFinderCc.Text.Replace(';', ','), out cc))
				cc = new InternetAddressList();
			// Sending is refused only when both To and Cc are empty.
			if (a.Count + cc.Count == 0)
			{
				MessageBox.Show("Le message n'a pas de destinataire : il n'est pas envoyé.", "Envoi du message");
				return;
			}
			message.To.AddRange(a);
			message.Cc.AddRange(cc);
			message.Subject = textBoxSubject.Text;

			BodyBuilder corps = new BodyBuilder();
			string texte = textBoxBody.Text;
			// The key name is the part of the sender address before '@'.
			string userKey = account.MailFrom.Split('@')[0];
			int err = 0;
			// texte starts as the plain body and is replaced by the encrypted text only when
			// encryption is checked.
			if (checkBoxApicrypt.Checked)
				err = unCrypt.cryptApicrypt(textBoxBody.Text, userKey, a.ToString(), cc.ToString(), "", ref texte);
			corps.TextBody = texte;
			foreach (string fichier in listBoxPJ.Items)
			{
				string joint = fichier;
				// Once err is non-zero, no further file is encrypted or attached; a failure on the
				// second file leaves the later ones untouched, and the send is abandoned below.
				if (err == 0 && checkBoxApicrypt.Checked)
				{
					// Encrypted copies go to the temp folder under a prefixed name, while the
					// attachment keeps the original file name.
					joint = Path.Combine(Path.GetTempPath(), "Lannevio_" + Path.GetFileName(fichier));
					err = unCrypt.cryptPJ(fichier, joint, userKey);
				}
				if (err == 0)
					corps.Attachments.Add(Path.GetFileName(fichier), File.ReadAllBytes(joint));
			}
			if (err != 0)
			{
				MessageBox.Show(string.Format("Erreur de chiffrement Apicrypt (code {0}) : le message n'est pas envoyé.", err), "Envoi du message");
				return;
			}
			message.Body = corps.ToMessageBody();

			try
			{
				envoyer(account, message);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Erreur d'envoi : " + ex.Message, "Envoi du message");
				return;
			}
			// The outbox copy is rebuilt from the text of the sent message, so it holds the
			// encrypted body and attachments when encryption was used.
			EmailWrapper copie = new EmailWrapper(false);
			copie.initFromEml(EmailWrapper.versTexte(message), -1);
			copie.setEmailStatus(1);
			outbox.putEmail(copie);
			if (onEmailSent != null)
				onEmailSent();
			Close();
		}

		// envoi SMTP avec le compte : port 25 par défaut, authentifié quand SmtpAuth ; une erreur lève une exception
		internal static void envoyer(ApiV3EmailParam compte, MimeMessage message)
		{
			using (SmtpClient smtp = new SmtpClient())
			{
				// A port of 0 or less falls back to 25; SecureSocketOptions.Auto lets MailKit
				// choose TLS from the port and the server's capabilities.
				smtp.Connect(compte.ServeurSmtp, compte.SmtpPort > 0 ? compte.SmtpPort : 25, SecureSocketOptions.Auto);
				if (compte.SmtpAuth)
				{
					// Without a separate SMTP login, the POP credentials are reused.
					if (compte.UseDiffSmtpLogin)
						smtp.Authenticate(compte.UserSMTP, compte.PasswordSMTP);
					else
						smtp.Authenticate(compte.UserPOP, compte.PasswordPOP);
				}
				smtp.Send(message);
				smtp.Disconnect(true);
			}
		}
	}
}
