using System;
using System.Windows.Forms;
using MailStore;
using Options;

namespace LannevioV3
{
	public class FrmImportAnnuFromFile : Form
	{
		private AddressBookWrapper addressBook;

		public FrmImportAnnuFromFile(AddressBookWrapper param_addressBook)
		{
			addressBook = param_addressBook;
		}
	}
}
