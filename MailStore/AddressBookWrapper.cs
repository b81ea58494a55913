/*
 * Keeps an in-memory list of contacts, each a name and an e-mail address. The list is read from
 * the XML file once, in the constructor. Edits change only the list until save writes the whole
 * list back to the same path. The other methods return 0 on success and -1 for an index outside
 * 0..count-1 or a failed write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace MailStore
{
	// carnet d'adresses de l'utilisateur : contacts (nom, e-mail) dans un fichier XML
	//   <carnet><contact nom="..." email="..." /></carnet>
	public class AddressBookWrapper
	{
		private string filePath;
		private List<string[]> contacts = new List<string[]>();

		// charge le carnet si le fichier existe
		public AddressBookWrapper(string param_filePath)
		{
			filePath = param_filePath;
			// With no file, the book starts empty and a later save creates the file.
			if (!File.Exists(filePath)) return;
			XmlDocument doc = new XmlDocument();
			doc.Load(filePath);
			foreach (XmlElement c in doc.DocumentElement.GetElementsByTagName("contact")) {
				// GetAttribute gives "" for a missing attribute, so each stored pair holds two
				// non-null strings.
				contacts.Add(new string[] { c.GetAttribute("nom"), c.GetAttribute("email") });
			}
		}

		public int getContactCount()
		{
			return contacts.Count;
		}

		public int getContact(int index, ref string nom, ref string email)
		{
			if (index < 0 || index >= contacts.Count) return -1;
			nom = contacts[index][0];
			email = contacts[index][1];
			return 0;
		}

		public int addContact(string nom, string email)
		{
			// Null becomes "", so added pairs match loaded ones.
			contacts.Add(new string[] { nom ?? "", email ?? "" });
			return 0;
		}

		public int setContact(int index, string nom, string email)
		{
			if (index < 0 || index >= contacts.Count) return -1;
			contacts[index] = new string[] { nom ?? "", email ?? "" };
			return 0;
		}

		public int removeContact(int index)
		{
			if (index < 0 || index >= contacts.Count) return -1;
			contacts.RemoveAt(index);
			return 0;
		}

		public int save()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement carnet = doc.CreateElement("carnet");
			doc.AppendChild(carnet);
			foreach (string[] c in contacts) {
				XmlElement e = doc.CreateElement("contact");
				e.SetAttribute("nom", c[0]);
				e.SetAttribute("email", c[1]);
				carnet.AppendChild(e);
			}
			// Only the Save call is guarded, and any exception from it returns -1.
			try {
				doc.Save(filePath);
			} catch (Exception) {
				return -1;
			}
			return 0;
		}
	}
}
