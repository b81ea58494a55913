using System;
using System.Windows.Forms;
using MailStore;
using Options;

namespace LannevioV3
{
	/// <summary>
	/// This declaration adds no controls or behaviour to the form.
	/// </summary>
	public class test : Form
	{
		// fenêtre de test (toolStripButtonTest_Click)
	}
}
