using System;
using System.Windows.Forms;
using MailStore;
using Options;

namespace LannevioV3
{
	public class FrmAddressBook : Form
	{
		private AddressBookWrapper addressBook;

		public FrmAddressBook(AddressBookWrapper param_addressBook)
		{
			addressBook = param_addressBook;
		}
	}
}
