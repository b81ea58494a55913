using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ControlLannevioV3;
using MimeKit;
using Options;
using Xunit;
using static LannevioV3.Tests.MainWindowTests;

namespace LannevioV3.Tests
{
	// services web Apicrypt (stand-in stubs/web) : journal des échanges, Préconfigurer, mise à jour
	public class WebTests
	{
		string documents;
		/// <summary>
		/// This holds the text of every MessageBox closed by repondre. Tests assert it is empty to
		/// show that no error dialog appeared.
		/// </summary>
		List<string> messages = new List<string>();

		public WebTests()
		{
			Serveurs.demarrer();
			documents = nouveauDossier();
		}

		// dialogues : premier lancement, mot de passe, et le texte de chaque MessageBox (fermée)
		void repondre(Form f)
		{
			// The MessageBox form is matched by type name because its type isn't referenced here.
			if (f.GetType().Name == "MessageBoxForm")
			{
				messages.Add(champ<string>(f, "msgbox_text"));
				f.Close();
			}
			else if (f is FrmFirstLaunch)
				premierLancement(f);
			else
				motDePasse(MDP, delegate { })(f);
		}

		// envoi par SMTP puis attente de la livraison dans la boite du destinataire
		static void envoyer(string de, string a, string sujet)
		{
			MimeMessage m = new MimeMessage();
			m.From.Add(MailboxAddress.Parse(de + "@apicrypt.test"));
			m.To.Add(MailboxAddress.Parse(a + "@apicrypt.test"));
			m.Subject = sujet;
			m.Body = new TextPart("plain") { Text = "journal" };
			EmailComposer.envoyer(Serveurs.compte(de), m);
			string boite = Path.Combine(Serveurs.Depot, "stubs", "run", "dovecot", "vmail", a + "@apicrypt.test");
			// This polls the new and cur maildir folders of the recipient, up to 100 × 100 ms
			// (about 10 s). Folders that don't exist yet are skipped.
			for (int i = 0; i < 100 && !new string[] { "new", "cur" }.Select(d => Path.Combine(boite, d)).Where(Directory.Exists).SelectMany(d => Directory.GetFiles(d)).Any(f => contient(f, sujet)); i++)
				Thread.Sleep(100);
		}

		// Dovecot peut déplacer le fichier de new vers cur pendant la lecture
		static bool contient(string fichier, string sujet)
		{
			try { return File.ReadAllText(fichier).Contains(sujet); } catch (IOException) { return false; }
		}

		// attend la fin de la récupération du journal (le fil de fond rend la main à la fenêtre)
		static void attendre(ApiJournalViewer journal)
		{
			// The wait is capped at 400 × 50 ms, about 20 s. DoEvents lets the background thread's
			// updates reach the grid.
			for (int i = 0; i < 400 && champ<Thread>(journal, "refreshThr").IsAlive; i++)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
			Application.DoEvents();
		}

		// la ligne de la grille du journal dont le sujet est donné
		static string[] ligne(ApiJournalViewer journal, string grille, string sujet)
		{
			attendre(journal);
			// Column 4 holds the subject, column 1 the other address and column 0 the date, as the
			// assertions below use them.
			return champ<DataGridView>(journal, grille).Rows.Cast<DataGridViewRow>()
				.Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => (string)c.Value).ToArray())
				.FirstOrDefault(v => v[4] == sujet);
		}

		[Fact]
		public void LeJournalMontreLesMessagesEchangesDansLesDeuxGrilles()
		{
			lancer(repondre, delegate { });
			GestionOption options = new GestionOption(Path.Combine(documents, "LannevioV3.xml"));
			options.load();
			options.ParamApicrypt.KeyPath = Serveurs.DossierClefs;
			options.save();
			string recu = "Journal recu " + Guid.NewGuid().ToString("N"), emis = "Journal emis " + Guid.NewGuid().ToString("N");
			envoyer("labo", "medecin", recu);
			string[] ligneRecue = null, ligneEmise = null;
			lancer(repondre, delegate(MainWindow mw)
			{
				appeler(mw, "journalDesÉchangesToolStripMenuItem_Click", null, EventArgs.Empty);
				ApiJournalViewer journal = champ<ApiJournalViewer>(mw, "journalViewer");
				attendre(journal);
				// Choosing the key starts a new fetch, which ligne waits for.
				champ<ComboBox>(journal, "comboBoxKeyList").SelectedItem = "medecin";
				ligneRecue = ligne(journal, "dataGridViewMsgReceived", recu);
				// « Actualiser » après un nouvel envoi
				envoyer("medecin", "labo", emis);
				appeler(journal, "buttonRefresh_Click", null, EventArgs.Empty);
				ligneEmise = ligne(journal, "dataGridViewMsgSend", emis);
			});
			Assert.Empty(messages);
			Assert.NotNull(ligneRecue);
			Assert.Equal("labo@apicrypt.test", ligneRecue[1]);
			// Column 0 must start with today's date in dd/MM/yyyy form.
			Assert.StartsWith(DateTime.Now.ToString("dd/MM/yyyy"), ligneRecue[0]);
			Assert.NotNull(ligneEmise);
			Assert.Equal("labo@apicrypt.test", ligneEmise[1]);
		}

		// Préconfigurer dans les options, avec les clefs du dossier Apicrypt par défaut ; rend les champs Messagerie
		string[] preconfigurer(string dossierClefs)
		{
			string[] champs = { "textBoxServerPop", "textBoxServerSmtp", "textBoxComptePop", "textBoxAdrEmail" };
			string[] valeurs = null;
			// The variable is restored in finally, so later tests don't see this key folder.
			string avant = Environment.GetEnvironmentVariable("APICRYPT_KEYPATH");
			Environment.SetEnvironmentVariable("APICRYPT_KEYPATH", dossierClefs);
			try
			{
				lancer(repondre, delegate(MainWindow mw)
				{
					appeler(mw, "optionsToolStripMenuItem_Click", null, EventArgs.Empty);
					OptionWindow ow = Application.OpenForms.OfType<OptionWindow>().First();
					// "avant" is written first, so the test can tell whether Preconfigurer
					// replaced the fields.
					foreach (string c in champs)
						champ<TextBox>(ow, c).Text = "avant";
					appeler(ow, "buttonPreconfig_Click", null, EventArgs.Empty);
					valeurs = champs.Select(c => champ<TextBox>(ow, c).Text).ToArray();
					ow.Close();
				});
			}
			finally
			{
				Environment.SetEnvironmentVariable("APICRYPT_KEYPATH", avant);
			}
			return valeurs;
		}

		[Fact]
		public void PreconfigurerRemplitLaMessagerieDuCompteDeLaClef()
		{
			string[] valeurs = preconfigurer(Serveurs.DossierClefs);
			Assert.Empty(messages);
			Assert.Equal(new string[] { "127.0.0.1", "127.0.0.1", "labo@apicrypt.test", "labo@apicrypt.test" }, valeurs);
		}

		[Fact]
		public void PreconfigurerAvecUneClefInconnueLaisseLesChampsEtLeDit()
		{
			string dossier = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(Path.Combine(dossier, "clefs"));
			// The account in this key name is not known to the web service, so the
			// auto-configuration fails.
			File.WriteAllBytes(Path.Combine(dossier, "clefs", "inconnu.1" + DateTime.Now.ToString("yy")), new byte[1024]);
			string[] valeurs = preconfigurer(dossier);
			// The leading space is part of the expected text.
			Assert.Equal(new string[] { " Auto configuration impossible" }, messages);
			Assert.Equal(new string[] { "avant", "avant", "avant", "avant" }, valeurs);
		}

		[Fact]
		public void ChercherUneMiseAJourDitSiUneVersionPlusRecenteExiste()
		{
			string fichier = Path.Combine(Serveurs.Depot, "stubs", "web", "version.txt");
			// version.txt is shared with the web server and is restored in finally.
			string avant = File.ReadAllText(fichier);
			Version exe = typeof(MainWindow).Assembly.GetName().Version;
			try
			{
				lancer(repondre, delegate(MainWindow mw)
				{
					// Minor + 1 makes a strictly newer version, e.g. 3.2.x.x gives 3.3.0.0.
					// Writing the exact installed version afterwards should report that it is up
					// to date.
					File.WriteAllText(fichier, new Version(exe.Major, exe.Minor + 1, 0, 0) + "\n");
					appeler(mw, "chercherUneMiseÀJourToolStripMenuItem_Click", null, EventArgs.Empty);
					File.WriteAllText(fichier, exe + "\n");
					appeler(mw, "chercherUneMiseÀJourToolStripMenuItem_Click", null, EventArgs.Empty);
				});
			}
			finally
			{
				File.WriteAllText(fichier, avant);
			}
			Assert.Equal(new string[] {
				string.Format("Une nouvelle version de LannevioV3 est disponible : {0}.{1}.0.0 (version installée : {2})", exe.Major, exe.Minor + 1, exe),
				string.Format("LannevioV3 est à jour (version {0})", exe) }, messages);
		}
	}
}
