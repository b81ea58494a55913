using System;
using System.Windows.Forms;
using MailStore;
using Options;

namespace LannevioV3
{
	public class FrmAskForNewPassword : Form
	{
		private bool isCancel = true;
		public bool IsCancel
		{
			get { return isCancel; }
		}
	}
}
