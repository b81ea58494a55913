using System;
using MailStore;
using Options;

namespace LannevioV3
{
	// relève POP3 du compte vers la boite d'entrée
	public class PopDownloader
	{
		private MailGestWrapper inbox;
		private GestionOption option;
		private ApiV3EmailParam account;
		private bool debug;
		public bool Debug
		{
			set { debug = value; }
		}

		public event MailReceiveFinishHandler onNewMail;
		public event MailReceiveHandler onReceiveMail;
		public event MailRetrieveFinishHandler onRetrieveFinish;
		public event MailRetrieveErrorHandler onRetrieveError;
		public event ChangeStatusTextHandler onChangeStatusText;

		public PopDownloader(ref MailGestWrapper param_inbox, GestionOption param_option, ApiV3EmailParam param_account)
		{
			inbox = param_inbox;
			option = param_option;
			account = param_account;
		}

		public void retrieveMail(object o)
		{
		}

		public void Stop()
		{
		}
	}
}
