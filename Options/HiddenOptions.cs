using System;

namespace Options
{
	// options cachées, lues dans ./esoterique.xml
	public class HiddenOptions
	{
		private bool multiAccount;
		public bool MultiAccount 
		{
			get { return multiAccount;}
			set {multiAccount = value;}
		}
		private string documentFolder;
		public string DocumentFolder 
		{
			get { return documentFolder;}
			set {documentFolder = value;}
		}

		/// <summary>
		/// These values stay for any element the file leaves out: single account, empty folder.
		/// </summary>
		public HiddenOptions()
		{
			multiAccount = false;
			documentFolder = "";
		}
	}
}
