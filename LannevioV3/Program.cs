/*
 * Starts the Windows Forms application with MainWindow as its main form.
 */
using System;
using System.Windows.Forms;

namespace LannevioV3
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new MainWindow());
		}
	}
}
