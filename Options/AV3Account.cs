using System;

namespace Options
{
	/// <summary>
	/// Public setters and the parameterless constructor let XmlSerializer build it in
	/// AV3AccountList.
	/// </summary>
	public class AV3Account
	{
		private string accountName;
		public string AccountName 
		{
			get { return accountName;}
			set {accountName = value;}
		}
		private string accountBaseFolder;
		public string AccountBaseFolder 
		{
			get { return accountBaseFolder;}
			set {accountBaseFolder = value;}
		}

		public AV3Account()
		{
			accountName = "";
			accountBaseFolder = "";
		}
	}
}
