/*
 * Delegate signatures for events of the downloader, the main window and the first-launch form; the
 * done and total pairs carry progress counts.
 */
using System;

namespace LannevioV3
{
	// événements de PopDownloader
	public delegate void MailReceiveHandler(int done, int total);
	public delegate void MailReceiveFinishHandler(int done, int total);
	public delegate void MailRetrieveFinishHandler();
	public delegate void MailRetrieveErrorHandler(string error);
	public delegate void ChangeStatusTextHandler(string text);
	// MainWindow
	public delegate void stopBrowserHandler();
	// FrmFirstLaunch
	public delegate void ChangeTextBoxCPSHandler(string text);
	public delegate void ChangeButtonOkState(bool etat);
}
