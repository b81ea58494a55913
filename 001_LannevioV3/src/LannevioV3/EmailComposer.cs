using System;
using System.Windows.Forms;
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
	}
}
