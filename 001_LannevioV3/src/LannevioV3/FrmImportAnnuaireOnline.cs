using System;
using System.Windows.Forms;
using MailStore;
using Options;

namespace LannevioV3
{
	public class FrmImportAnnuaireOnline : Form
	{
		private AddressBookWrapper addressBook;
		private GestionOption option;
		private string userWorkFolder;

		public FrmImportAnnuaireOnline(AddressBookWrapper param_addressBook, GestionOption param_option, string param_userWorkFolder)
		{
			addressBook = param_addressBook;
			option = param_option;
			userWorkFolder = param_userWorkFolder;
		}
	}
}
