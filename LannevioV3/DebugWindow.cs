using System;
using System.Windows.Forms;
using MailStore;
using Options;

namespace LannevioV3
{
	/// <summary>
	/// A plain form with no controls or behaviour of its own.
	/// </summary>
	public class DebugWindow : Form
	{
		// fenêtre de debug de la relève (champ de MainWindow)
	}
}
