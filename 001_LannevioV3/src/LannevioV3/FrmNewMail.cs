using System;
using System.Windows.Forms;
using MailStore;
using Options;

namespace LannevioV3
{
	public class FrmNewMail : Form
	{
		// alerte nouveau message (champ de MainWindow)
	}
}
