using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Options
{
	// gestionnaire des options, partagé par MainWindow et OptionWindow, enregistré en XML
	public class GestionOption
	{
		/// <summary>
		/// Not serialized; it stays null when XmlSerializer or the parameterless constructor builds
		/// the instance.
		/// </summary>
		private string optionFilePath;

		private ApiV3GlobalOptions globalOptions;
		public ApiV3GlobalOptions GlobalOptions 
		{
			get { return globalOptions;}
			set {globalOptions = value;}
		}
		private ApiV3ParamLastUse paramLastUse;
		public ApiV3ParamLastUse ParamLastUse 
		{
			get { return paramLastUse;}
			set {paramLastUse = value;}
		}
		private ApiV3AnnuOptions importAnnuOptions;
		public ApiV3AnnuOptions ImportAnnuOptions 
		{
			get { return importAnnuOptions;}
			set {importAnnuOptions = value;}
		}
		private ApiV3ParamApicrypt paramApicrypt;
		public ApiV3ParamApicrypt ParamApicrypt 
		{
			get { return paramApicrypt;}
			set {paramApicrypt = value;}
		}
		private ApiV3EmailParam[] emailAccounts;
		public ApiV3EmailParam[] EmailAccounts 
		{
			get { return emailAccounts;}
			set {emailAccounts = value;}
		}
		private ApiV3ExportOptions[] exportOptions;
		public ApiV3ExportOptions[] ExportOptions 
		{
			get { return exportOptions;}
			set {exportOptions = value;}
		}
		private Mbox[] listMbox;
		public Mbox[] ListMbox 
		{
			get { return listMbox;}
			set {listMbox = value;}
		}

		/// <summary>
		/// Used by XmlSerializer: no boxes and no export options, so a loaded file must supply
		/// them.
		/// </summary>
		public GestionOption()
		{
			globalOptions = new ApiV3GlobalOptions();
			paramLastUse = new ApiV3ParamLastUse();
			importAnnuOptions = new ApiV3AnnuOptions();
			paramApicrypt = new ApiV3ParamApicrypt();
			emailAccounts = new ApiV3EmailParam[0];
			exportOptions = new ApiV3ExportOptions[0];
			listMbox = new Mbox[0];
		}

		/// <summary>
		/// Defaults for a new profile: one export entry per identifier and three standard boxes.
		/// </summary>
		public GestionOption(string param_optionFilePath) : this()
		{
			optionFilePath = param_optionFilePath;
			string[] ids = { "biologie", "autre", "pj" };
			exportOptions = new ApiV3ExportOptions[ids.Length];
			for (int i = 0; i < ids.Length; i++)
			{
				exportOptions[i] = new ApiV3ExportOptions();
				exportOptions[i].Identifiant = ids[i];
			}
			addMbox("Entrée", TypeMbox.TYPE_MBOX_IN);
			addMbox("Sortie", TypeMbox.TYPE_MBOX_OUT);
			addMbox("Corebeille", TypeMbox.TYPE_MBOX_CBE);
		}

		private void addMbox(string name, TypeMbox type)
		{
			Mbox m = new Mbox();
			m.Name = name;
			// The box file is named after the box, e.g. "Sortie" gives "Sortie.db".
			m.FileName = name + ".db";
			m.TypeMbox = type;
			addMbox(m);
		}

		public void load()
		{
			if (!File.Exists(optionFilePath))
				return;
			GestionOption lu;
			using (FileStream fileXML = new FileStream(optionFilePath, FileMode.Open))
			{
				// Read into a separate instance, then copied part by part, so optionFilePath here
				// is kept.
				lu = (GestionOption)new XmlSerializer(typeof(GestionOption)).Deserialize(fileXML);
			}
			// A file without ListMbox yields an empty box list, not the three boxes from the path
			// constructor.
			globalOptions = lu.globalOptions;
			paramLastUse = lu.paramLastUse;
			importAnnuOptions = lu.importAnnuOptions;
			paramApicrypt = lu.paramApicrypt;
			emailAccounts = lu.emailAccounts;
			exportOptions = lu.exportOptions;
			listMbox = lu.listMbox;
		}

		// fichier des options (les fichiers de l'utilisateur sont à côté)
		public string getOptionFilePath()
		{
			return optionFilePath;
		}

		public void save()
		{
			using (FileStream fileXML = new FileStream(optionFilePath, FileMode.Create))
			{
				new XmlSerializer(typeof(GestionOption)).Serialize(fileXML, this);
			}
		}

		public ApiV3EmailParam getEmailAccount(int index)
		{
			if (index < 0 || index >= emailAccounts.Length)
				return null;
			return emailAccounts[index];
		}

		public void addEmailAccount(ApiV3EmailParam account)
		{
			// A new array each time; a reference to the old array does not see the addition.
			List<ApiV3EmailParam> l = new List<ApiV3EmailParam>(emailAccounts);
			l.Add(account);
			emailAccounts = l.ToArray();
		}

		public void replaceEmailAccount(int index, ApiV3EmailParam account)
		{
			// No bounds check, unlike getEmailAccount; an index out of range throws
			// IndexOutOfRangeException.
			emailAccounts[index] = account;
		}

		public ApiV3ExportOptions getExportOptions(string id)
		{
			// The first match wins; null when no entry has this identifier.
			foreach (ApiV3ExportOptions e in exportOptions)
			{
				if (e.Identifiant == id)
					return e;
			}
			return null;
		}

		public void addMbox(Mbox m)
		{
			List<Mbox> l = new List<Mbox>(listMbox);
			l.Add(m);
			listMbox = l.ToArray();
		}

		public void removeMbox(Mbox m)
		{
			List<Mbox> l = new List<Mbox>(listMbox);
			// Mbox does not override Equals, so only this same instance is removed, first
			// occurrence only.
			l.Remove(m);
			listMbox = l.ToArray();
		}

		public void getMboxFromName(string name, ref Mbox found)
		{
			found = null;
			// No early exit: when names repeat, the last match is returned.
			foreach (Mbox m in listMbox)
			{
				if (m.Name == name)
					found = m;
			}
		}
	}
}
