using System;
using System.Windows.Forms;
using MailStore;
using Options;

namespace LannevioV3
{
	public class FrmAdvancedSMTP : Form
	{
		private ApiV3EmailParam emailParam;
		private bool isCancel;

		public FrmAdvancedSMTP(ApiV3EmailParam param_emailParam)
		{
			emailParam = param_emailParam;
			isCancel = true;
		}

		public bool getIsCancel()
		{
			return isCancel;
		}

		public ApiV3EmailParam getEmailParam()
		{
			return emailParam;
		}
	}
}
