using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

namespace Options
{
	// liste des comptes LannevioV3, fichier comptes.xml du dossier des documents
	public class AV3AccountList
	{
		private string fileName;
		private ArrayList listAccount;
		public ArrayList ListAccount 
		{
			get { return listAccount;}
		}

		public AV3AccountList(string documentFolder)
		{
			fileName = Path.Combine(documentFolder, "comptes.xml");
			listAccount = new ArrayList();
		}

		public void addAccount(AV3Account account)
		{
			listAccount.Add(account);
		}

		public void deleteAccountAt(int index)
		{
			listAccount.RemoveAt(index);
		}

		public void loadAccountList()
		{
			// Cleared first, so a missing file leaves an empty list rather than the previous
			// accounts.
			listAccount.Clear();
			if (!File.Exists(fileName))
				return;
			XmlSerializer serXML = new XmlSerializer(typeof(AV3Account[]));
			using (FileStream fileXML = new FileStream(fileName, FileMode.Open))
			{
				listAccount.AddRange((AV3Account[])serXML.Deserialize(fileXML));
			}
		}

		public void saveAccountList()
		{
			XmlSerializer serXML = new XmlSerializer(typeof(AV3Account[]));
			using (FileStream fileXML = new FileStream(fileName, FileMode.Create))
			{
				// Every element must be an AV3Account; any other type makes ToArray throw
				// InvalidCastException.
				serXML.Serialize(fileXML, (AV3Account[])listAccount.ToArray(typeof(AV3Account)));
			}
		}
	}
}
