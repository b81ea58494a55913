/*
 * Drives the main window through its address-book menu handlers and checks what ends up in
 * carnet.xml and in the LastSync option of LannevioV3.xml. Each test instance gets a documents
 * folder from nouveauDossier and runs a first launch. The tests then launch again, passing a form
 * handler built by repondre: it fills the expected dialog once, records message-box titles and
 * otherwise answers the password prompt. Results are captured inside the main-window delegate or
 * read back afterwards with a new AddressBookWrapper on the file, and asserted once the launch has
 * returned.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MailStore;
using Options;
using Xunit;
using static LannevioV3.Tests.MainWindowTests;

namespace LannevioV3.Tests
{
	// carnet d'adresses, importation de l'annuaire (en ligne, fichier) et synchronisation au démarrage
	public class AnnuaireTests
	{
		/// <summary>
		/// Holds carnet.xml, annuaire.xml and LannevioV3.xml for this test; xUnit builds a new
		/// instance for each test, so each test gets its own folder.
		/// </summary>
		string documents;

		public AnnuaireTests()
		{
			documents = nouveauDossier();
			// First launch with premierLancement as form handler and an empty main-window action;
			// every test below starts after it.
			lancer(premierLancement, delegate { });
		}

		static string[][] contacts(AddressBookWrapper carnet)
		{
			// The two locals are shared by all the ref calls, which is correct only because
			// ToArray runs the Select in order and each pair is copied into a new array before the
			// next index overwrites them; an empty book gives an empty array.
			string nom = "", email = "";
			return Enumerable.Range(0, carnet.getContactCount()).Select(i => { carnet.getContact(i, ref nom, ref email); return new string[] { nom, email }; }).ToArray();
		}

		// répond au mot de passe et, une fois, à la fenêtre T par action ; note le titre des messages (MessageBox) puis les ferme
		static Action<Form> repondre<T>(Action<T> action, Action<string> message) where T : Form
		{
			// fait lets the action run for the first form of type T only; a later T form falls
			// through to the password answer.
			bool fait = false;
			return delegate(Form f)
			{
				// Message boxes are recognised by their runtime type name; their title goes to
				// message and they are closed at once.
				if (f.GetType().Name == "MessageBoxForm")
				{
					message(f.Text);
					f.Close();
				}
				else if (f is T && !fait)
				{
					fait = true;
					// BeginInvoke queues the action on the form's thread, so it runs from the
					// message loop after this handler has returned.
					f.BeginInvoke(action, f);
				}
				else
					motDePasse(MDP, delegate { })(f);
			};
		}

		[Fact]
		public void LeCarnetAjouteModifieEtSupprimeDesContacts()
		{
			string[][] relus = null;
			string refus = null;
			lancer(repondre<FrmAddressBook>(delegate { }, m => refus = m), delegate(MainWindow mw)
			{
				appeler(mw, "carnetDadresseToolStripMenuItem_Click", null, EventArgs.Empty);
				FrmAddressBook frm = Application.OpenForms.OfType<FrmAddressBook>().Single();
				TextBox nom = champ<TextBox>(frm, "textBoxNom"), email = champ<TextBox>(frm, "textBoxEmail");
				ListView liste = champ<ListView>(frm, "listViewContacts");
				// Three contacts, the third with an empty address; after editing the first and
				// deleting the second list item, the expected book holds a single contact, so the
				// entry without an address is not kept, and refus must hold a message-box title.
				foreach (string[] c in new[] { new[] { "Dr Martin", "martin@apicrypt.test" }, new[] { "Labo", "labo@apicrypt.test" }, new[] { "Sans adresse", "" } })
				{
					nom.Text = c[0];
					email.Text = c[1];
					appeler(frm, "buttonAjouter_Click", null, EventArgs.Empty);
				}
				liste.Items[0].Selected = true;
				email.Text = "luc.martin@apicrypt.test";
				appeler(frm, "buttonModifier_Click", null, EventArgs.Empty);
				liste.Items[1].Selected = true;
				appeler(frm, "buttonSupprimer_Click", null, EventArgs.Empty);
				// A new wrapper on the file checks what was written to carnet.xml, not the
				// dialog's list.
				relus = contacts(new AddressBookWrapper(Path.Combine(documents, "carnet.xml")));
				frm.Close();
			});
			Assert.Equal(new[] { new[] { "Dr Martin", "luc.martin@apicrypt.test" } }, relus);
			Assert.Equal("Carnet d'adresses", refus);
		}

		[Fact]
		public void LImportEnLigneAjouteLesFichesChoisies()
		{
			Serveurs.demarrer();
			string[][] carnet = null;
			DateTime avant = DateTime.Now, lastSync = DateTime.MinValue;
			lancer(repondre<FrmImportAnnuaireOnline>(delegate(FrmImportAnnuaireOnline f)
			{
				// The second search field gets a city; the hit whose second column is the lab
				// address is unchecked, and the expected book holds the other two in list order.
				champ<TextBox[]>(f, "champs")[1].Text = "lyon";
				appeler(f, "buttonRechercher_Click", null, EventArgs.Empty);
				champ<ListView>(f, "listViewFiches").Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "labo@apicrypt.test").Checked = false;
				appeler(f, "buttonAjouter_Click", null, EventArgs.Empty);
			}, m => Assert.Fail(m)), delegate(MainWindow mw)
			{
				appeler(mw, "importationAnnuaireEnLigneToolStripMenuItem_Click", null, EventArgs.Empty);
				// Read from the main window's own addressBook field rather than from the file.
				carnet = contacts(champ<AddressBookWrapper>(mw, "addressBook"));
				GestionOption options = new GestionOption(Path.Combine(documents, "LannevioV3.xml"));
				options.load();
				// LastSync comes from the saved options and must not be earlier than avant, so the
				// import stamps it.
				lastSync = options.ImportAnnuOptions.LastSync;
			});
			Assert.Equal(new[] { new[] { "Paul Medecin", "medecin@apicrypt.test" }, new[] { "Luc Martin", "martin.luc@apicrypt.test" } }, carnet);
			Assert.True(lastSync >= avant);
		}

		void importerFichier(string contenu, Action<string> message)
		{
			// Writes contenu to annuaire.xml, opens the file-import dialog from the menu, gives it
			// the path, imports and closes it; message-box titles go to message.
			string fichier = Path.Combine(documents, "annuaire.xml");
			File.WriteAllText(fichier, contenu);
			lancer(repondre<FrmImportAnnuFromFile>(delegate(FrmImportAnnuFromFile f)
			{
				champ<TextBox>(f, "textBoxFichier").Text = fichier;
				appeler(f, "buttonImporter_Click", null, EventArgs.Empty);
				f.Close();
			}, message), delegate(MainWindow mw)
			{
				appeler(mw, "ImportationAnnuaireAPartirDunFichierToolStripMenuItem_Click", null, EventArgs.Empty);
			});
		}

		[Fact]
		public void LImportDUnFichierAjouteSesFiches()
		{
			importerFichier("<annuaire>\n<contact nom=\"Marie Dupont\" email=\"dupont.marie@apicrypt.test\" ville=\"Paris\" specialite=\"Cardiologie\" departement=\"75\" />\n" +
				"<contact nom=\"Anne Bernard\" email=\"bernard.anne@apicrypt.test\" ville=\"Bordeaux\" specialite=\"Pédiatrie\" departement=\"33\" />\n</annuaire>", m => Assert.Fail(m));
			Assert.Equal(new[] { new[] { "Marie Dupont", "dupont.marie@apicrypt.test" }, new[] { "Anne Bernard", "bernard.anne@apicrypt.test" } },
				contacts(new AddressBookWrapper(Path.Combine(documents, "carnet.xml"))));
		}

		[Fact]
		public void UnFichierDUnAutreFormatEstSignale()
		{
			string message = null;
			// A semicolon-separated line instead of XML must raise a box titled with the directory
			// name and leave the book empty.
			importerFichier("Marie Dupont;dupont.marie@apicrypt.test\n", m => message = m);
			Assert.Equal("Annuaire Apicrypt", message);
			Assert.Empty(contacts(new AddressBookWrapper(Path.Combine(documents, "carnet.xml"))));
		}

		// options de la synchronisation, puis un lancement ; rend le carnet et LastSync relus
		string[][] demarrerAvecSynchro(string urlParam, int joursDepuis, ref DateTime lastSync)
		{
			// Sets LastSync joursDepuis days back and saves, launches answering only the password,
			// then loads again so lastSync is whatever the launch saved.
			GestionOption options = new GestionOption(Path.Combine(documents, "LannevioV3.xml"));
			options.load();
			options.ImportAnnuOptions.SyncAnnu = true;
			options.ImportAnnuOptions.UrlParam = urlParam;
			options.ImportAnnuOptions.LastSync = DateTime.Now.AddDays(-joursDepuis);
			options.save();
			lancer(motDePasse(MDP, delegate { }), delegate { });
			options.load();
			lastSync = options.ImportAnnuOptions.LastSync;
			return contacts(new AddressBookWrapper(Path.Combine(documents, "carnet.xml")));
		}

		[Fact]
		public void LaSynchronisationSeFaitAuDemarrageQuandElleEstDue()
		{
			Serveurs.demarrer();
			DateTime avant = DateTime.Now, lastSync = DateTime.MinValue;
			// After 16 days the launch syncs: the two Paris entries are added and LastSync moves
			// to now. After 14 days with another city, the book still holds 2 contacts and
			// LastSync stays before avant, so no sync runs.
			string[][] carnet = demarrerAvecSynchro(";Paris;;", 16, ref lastSync);
			Assert.Equal(new[] { new[] { "Marie Dupont", "dupont.marie@apicrypt.test" }, new[] { "Louis Petit", "petit.louis@apicrypt.test" } }, carnet);
			Assert.True(lastSync >= avant);

			carnet = demarrerAvecSynchro(";Bordeaux;;", 14, ref lastSync);
			Assert.Equal(2, carnet.Length);
			Assert.True(lastSync < avant);
		}
	}
}
