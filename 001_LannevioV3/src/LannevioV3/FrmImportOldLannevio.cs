using System;
using System.Windows.Forms;
using MailStore;
using Options;

namespace LannevioV3
{
	public class FrmImportOldLannevio : Form
	{
		private MailGestWrapper inbox;

		public FrmImportOldLannevio(MailGestWrapper param_inbox)
		{
			inbox = param_inbox;
		}
	}
}
