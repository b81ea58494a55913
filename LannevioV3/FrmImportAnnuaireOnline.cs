/*
 * Queries the online directory with four search fields, lists the returned entries with check
 * boxes and merges the checked ones into the address book. The merge also records the time in the
 * options, so automatic synchronisation knows when it last ran. The fiches list holds the parsed
 * entries in the same order as the list view rows, so a row index maps straight to its entry.
 * MainWindow also builds this form without showing it and calls synchroniser, which runs the same
 * search and merge with every entry checked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using HttpDownloaderLib;
using MailStore;
using Options;

namespace LannevioV3
{
	// importation de l'annuaire Apicrypt en ligne : recherche (nom, ville, spécialité, département),
	// fiches trouvées, ajout des fiches cochées au carnet d'adresses
	public class FrmImportAnnuaireOnline : Form
	{
		private AddressBookWrapper addressBook;
		private GestionOption option;
		private string userWorkFolder;
		private TextBox[] champs;
		private ListView listViewFiches;
		private List<string[]> fiches;

		public FrmImportAnnuaireOnline(AddressBookWrapper param_addressBook, GestionOption param_option, string param_userWorkFolder)
		{
			addressBook = param_addressBook;
			option = param_option;
			userWorkFolder = param_userWorkFolder;
			// champs de recherche : ImportAnnuOptions.UrlParam = "nom;ville;spécialité;département"
			string[] titres = { "Nom", "Ville", "Spécialité", "Département" };
			// Values fill the boxes in order: a setting with two parts leaves Spécialité and
			// Département empty, and extra parts are ignored.
			string[] valeurs = option.ImportAnnuOptions.UrlParam.Split(';');
			champs = new TextBox[titres.Length];
			for (int i = 0; i < titres.Length; i++)
			{
				Label label = new Label();
				label.Text = titres[i];
				label.Location = new Point(10 + 130 * i, 10);
				label.AutoSize = true;
				champs[i] = new TextBox();
				champs[i].Location = new Point(10 + 130 * i, 28);
				champs[i].Width = 120;
				if (i < valeurs.Length)
					champs[i].Text = valeurs[i];
				Controls.Add(label);
				Controls.Add(champs[i]);
			}
			Button buttonRechercher = new Button();
			buttonRechercher.Text = "Rechercher";
			buttonRechercher.Location = new Point(530, 26);
			buttonRechercher.Click += new EventHandler(buttonRechercher_Click);
			listViewFiches = new ListView();
			listViewFiches.View = View.Details;
			listViewFiches.CheckBoxes = true;
			listViewFiches.FullRowSelect = true;
			foreach (string colonne in new string[] { "Nom", "E-mail", "Ville", "Spécialité", "Département" })
				listViewFiches.Columns.Add(colonne, 120);
			listViewFiches.Location = new Point(10, 60);
			listViewFiches.Size = new Size(610, 250);
			Button buttonAjouter = new Button();
			buttonAjouter.Text = "Ajouter au carnet";
			buttonAjouter.Width = 120;
			buttonAjouter.Location = new Point(415, 320);
			buttonAjouter.Click += new EventHandler(buttonAjouter_Click);
			Button buttonFermer = new Button();
			buttonFermer.Text = "Fermer";
			buttonFermer.Location = new Point(545, 320);
			buttonFermer.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { buttonRechercher, listViewFiches, buttonAjouter, buttonFermer });
			AcceptButton = buttonRechercher;
			CancelButton = buttonFermer;
			ClientSize = new Size(630, 355);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Importation de l'annuaire Apicrypt en ligne";
		}

		// fiches d'un annuaire Apicrypt <annuaire><contact nom email ville specialite departement /></annuaire>,
		// null si le texte est d'un autre format
		internal static List<string[]> lireAnnuaire(string texte)
		{
			List<string[]> lues = new List<string[]>();
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.LoadXml(texte);
			}
			catch (XmlException)
			{
				// Any text that is not well-formed XML ends here, including an empty string.
				return null;
			}
			// The root name is compared case-sensitively. Contacts are collected at any depth
			// below the root, and a missing attribute reads as an empty string.
			if (doc.DocumentElement.Name != "annuaire")
				return null;
			foreach (XmlElement c in doc.DocumentElement.GetElementsByTagName("contact"))
				lues.Add(new string[] { c.GetAttribute("nom"), c.GetAttribute("email"), c.GetAttribute("ville"), c.GetAttribute("specialite"), c.GetAttribute("departement") });
			return lues;
		}

		// ajoute au carnet les fiches avec une adresse qui n'y est pas encore, puis l'enregistre
		internal static void ajouterAuCarnet(AddressBookWrapper addressBook, List<string[]> ajouts)
		{
			string nom = "", email = "";
			foreach (string[] f in ajouts)
			{
				// Entries without an e-mail count as present and are never added. The others are
				// compared by exact e-mail string with every contact of the book, so a difference
				// in case counts as a new address.
				bool present = f[1].Length == 0;
				for (int i = 0; i < addressBook.getContactCount() && !present; i++)
				{
					addressBook.getContact(i, ref nom, ref email);
					present = email == f[1];
				}
				if (!present)
					addressBook.addContact(f[0], f[1]);
			}
			// Saved after the loop, even when nothing was added.
			addressBook.save();
		}

		// interroge l'annuaire en ligne avec les champs de recherche et montre les fiches trouvées, cochées
		private bool rechercher()
		{
			string donnees = null;
			// Each field is percent-encoded, so spaces and accented letters survive in the query
			// string.
			HttpDownloader downloader = new HttpDownloader(String.Format("http://annuaire.apicrypt.org/annuaire/recherche.php?nom={0}&ville={1}&specialite={2}&departement={3}",
				Uri.EscapeDataString(champs[0].Text), Uri.EscapeDataString(champs[1].Text), Uri.EscapeDataString(champs[2].Text), Uri.EscapeDataString(champs[3].Text)));
			downloader.startDownloadWithText("Recherche dans l'annuaire Apicrypt");
			downloader.getData(ref donnees);
			// A failed download leaves the text empty, which lireAnnuaire rejects, so network
			// errors and unexpected replies both lead to the same message.
			fiches = lireAnnuaire(donnees);
			// The list is cleared before the check. After a failed search no rows remain and
			// fiches is null, which makes Ajouter do nothing.
			listViewFiches.Items.Clear();
			if (fiches == null)
			{
				MessageBox.Show("L'annuaire Apicrypt en ligne n'a pas répondu.", "Annuaire Apicrypt");
				return false;
			}
			// Every row starts checked, so Ajouter adds every result unless the user unchecks
			// some.
			foreach (string[] f in fiches)
				listViewFiches.Items.Add(new ListViewItem(f)).Checked = true;
			return true;
		}

		private void ajouter()
		{
			List<string[]> choisies = new List<string[]>();
			foreach (ListViewItem item in listViewFiches.Items)
			{
				// item.Index equals the position in fiches because rows were added in the same
				// order and the list is rebuilt on each search.
				if (item.Checked)
					choisies.Add(fiches[item.Index]);
			}
			ajouterAuCarnet(addressBook, choisies);
			// LastSync moves forward only after a merge; the start-up test in MainWindow compares
			// it with SyncDelay.
			option.ImportAnnuOptions.LastSync = DateTime.Now;
			option.save();
		}

		// synchronisation automatique : toutes les fiches de la recherche des options, sans rien demander
		internal void synchroniser()
		{
			if (rechercher())
				ajouter();
		}

		void buttonRechercher_Click(object sender, EventArgs e)
		{
			rechercher();
		}

		void buttonAjouter_Click(object sender, EventArgs e)
		{
			if (fiches == null)
				return;
			ajouter();
			DialogResult = DialogResult.OK;
		}
	}
}
