using System;
using System.Windows.Forms;
using MailStore;
using Options;

namespace LannevioV3
{
	public class FrmAutoTest : Form
	{
		private ApiSignaturePC.ApiSignaturePCWrapper apiSignature;
		private GestionOption option;
		private string codePorteur;
		private MailGestWrapper inbox;

		public FrmAutoTest(ApiSignaturePC.ApiSignaturePCWrapper param_apiSignature, GestionOption param_option, string param_codePorteur, MailGestWrapper param_inbox)
		{
			apiSignature = param_apiSignature;
			option = param_option;
			codePorteur = param_codePorteur;
			inbox = param_inbox;
		}
	}
}
