using System;
using System.Windows.Forms;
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
		}

		public void setWindowsTitle(string title)
		{
			Text = title;
		}

		// envoi SMTP avec le compte : port 25 par défaut, authentifié quand SmtpAuth ; une erreur lève une exception
		internal static void envoyer(ApiV3EmailParam compte, MimeMessage message)
		{
			using (SmtpClient smtp = new SmtpClient())
			{
				smtp.Connect(compte.ServeurSmtp, compte.SmtpPort > 0 ? compte.SmtpPort : 25, SecureSocketOptions.Auto);
				if (compte.SmtpAuth)
				{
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
