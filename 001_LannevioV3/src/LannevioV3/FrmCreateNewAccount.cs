using System;
using System.Windows.Forms;
using MailStore;
using Options;

namespace LannevioV3
{
	public class FrmCreateNewAccount : Form
	{
		private AV3Account account;
		private string documentFolder;
		private bool isCancel = true;
		public bool IsCancel
		{
			get { return isCancel; }
		}

		public FrmCreateNewAccount(AV3Account param_account, string param_documentFolder)
		{
			account = param_account;
			documentFolder = param_documentFolder;
		}
	}
}
