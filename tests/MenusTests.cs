/*
 * Drives the self-test and search commands of a launched main window, reusing the launch and
 * reflection helpers of MainWindowTests. The self-test form lists one row per check. resultats
 * reads those rows only once the Fermer button is enabled and returns null until then, so callers
 * keep the first non-null reading. One self-test runs against the account and key folder from
 * Serveurs, which is started first; another builds the form directly with a rejected code. The
 * search test stores two messages, then switches between header and full search while waiting for
 * the grid to settle.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MailStore;
using Xunit;

namespace LannevioV3.Tests
{
	// menus et barre d'outils : auto-test, recherche
	public class MenusTests
	{
		string documents;

		public MenusTests()
		{
			documents = MainWindowTests.nouveauDossier();
		}

		// lignes (vérification, résultat) de l'auto-test, lues quand il a fini, puis il est fermé
		static string[][] resultats(FrmAutoTest f)
		{
			// An enabled Fermer button is taken as the end of the checks.
			if (!MainWindowTests.champ<Button>(f, "buttonFermer").Enabled)
				return null;
			string[][] lignes = MainWindowTests.champ<ListView>(f, "listViewResultats").Items.Cast<ListViewItem>()
				.Select(i => new string[] { i.SubItems[0].Text, i.SubItems[1].Text }).ToArray();
			// Closed after reading, so later ticks no longer offer it.
			f.Close();
			return lignes;
		}

		[Fact]
		public void AutoTestAvecLaCarteEtLesServeurs()
		{
			// Started before its account and key folder go into the options that the next launch
			// reads.
			Serveurs.demarrer();
			MainWindowTests.lancer(MainWindowTests.premierLancement, delegate { });
			Options.GestionOption options = new Options.GestionOption(Path.Combine(documents, "LannevioV3.xml"));
			options.load();
			options.addEmailAccount(Serveurs.compte("medecin"));
			options.ParamApicrypt.KeyPath = Serveurs.DossierClefs;
			options.save();

			string[][] lignes = null;
			string[] sujets = null;
			// The self-test form is offered on every tick until resultats closes it, so ?? keeps
			// the first full reading.
			MainWindowTests.lancer(delegate(Form f)
			{
				if (f.Text == "Carte CPS")
				{
					// The card-code dialog, recognised by its title, gets the accepted code 1234.
					f.Controls.OfType<TextBox>().First().Text = "1234";
					f.DialogResult = DialogResult.OK;
				}
				else if (f is FrmAutoTest)
					lignes = lignes ?? resultats((FrmAutoTest)f);
				else
					MainWindowTests.motDePasse(MainWindowTests.MDP, delegate { })(f);
			}, delegate(MainWindow mw)
			{
				MainWindowTests.appeler(mw, "lancerUnAutoTestToolStripMenuItem_Click", null, EventArgs.Empty);
				MailGestWrapper entree = MainWindowTests.champ<MailGestWrapper>(mw, "inboxMbox");
				string[] uids = null;
				entree.getListUniqueID(ref uids);
				// Each stored message's subject is read through its unique ID; exactly one must
				// start with the self-test prefix.
				sujets = uids.Select(u => { string s = null; entree.getMailFromUniqueID(u).getSubject(ref s); return s; }).ToArray();
			});
			Assert.Equal(new string[] { "Carte CPS", "Dossier des clefs Apicrypt", "Chiffrement Apicrypt", "Serveur SMTP 127.0.0.1", "Serveur POP 127.0.0.1", "Déchiffrement Apicrypt" },
				lignes.Select(l => l[0]).ToArray());
			Assert.Equal(new string[] { "OK", "OK : " + Serveurs.DossierClefs, "OK", "OK", "OK", "OK" }, lignes.Select(l => l[1]).ToArray());
			Assert.Single(sujets, s => s.StartsWith("Auto-test LannevioV3 "));
		}

		[Fact]
		public void AutoTestCodePorteurFauxSansClefNiCompte()
		{
			MainWindowTests.lancer(MainWindowTests.premierLancement, delegate { });
			Options.GestionOption options = new Options.GestionOption(Path.Combine(documents, "LannevioV3.xml"));
			options.load();
			// The documents folder holds no key file and no account was added, which gives the
			// last two rows below.
			options.ParamApicrypt.KeyPath = documents;
			options.save();
			string[][] lignes = null;
			Timer t = new Timer();
			t.Interval = 100;
			t.Tick += delegate
			{
				foreach (FrmAutoTest f in Application.OpenForms.OfType<FrmAutoTest>().ToArray())
					lignes = lignes ?? resultats(f);
			};
			t.Start();
			// The test never shows the form: construction runs the checks and the form's own loop,
			// so the timer is started first and lignes is filled by the time this returns; 0000 is
			// the rejected code.
			new FrmAutoTest(new ApiSignaturePC.ApiSignaturePCWrapper(), options, "0000", null);
			t.Dispose();
			Assert.Equal(new string[][] {
				new string[] { "Carte CPS", "Code porteur refusé" },
				new string[] { "Dossier des clefs Apicrypt", "Clef  absente de " + documents },
				new string[] { "Compte de messagerie", "Aucun compte" } }, lignes);
		}

		/// <summary>
		/// Glycemie appears only in this body and never in a header, so header search misses it and
		/// full search finds it.
		/// </summary>
		const string HPRIM = "From: labo@apicrypt.test\r\nTo: medecin@apicrypt.test\r\nSubject: Resultats\r\nDate: Mon, 7 Dec 2026 10:00:00 +0000\r\nContent-Type: text/plain; charset=utf-8\r\n\r\n" +
			"123456\r\nDUPONT\r\nJean\r\n1 rue de la Paix\r\n\r\n75001 PARIS\r\n01/02/1960\r\n\r\n\r\n07/12/2026\r\nDr MARTIN\r\nDr MARTIN\r\n****LAB****\r\nGLY|Glycemie|1.02|g/l\r\n****FINLAB****\r\n****FIN****\r\n";
		/// <summary>
		/// confrere appears only in this message's sender address.
		/// </summary>
		const string COURRIER = "From: confrere@apicrypt.test\r\nTo: medecin@apicrypt.test\r\nSubject: Compte rendu\r\nDate: Tue, 8 Dec 2026 10:00:00 +0000\r\nContent-Type: text/plain; charset=utf-8\r\n\r\nBonjour, voici le compte rendu.\r\n";

		[Fact]
		public void RechercheDansLesEntetesPuisLeCorpsPuisAnnulee()
		{
			MainWindowTests.lancer(MainWindowTests.premierLancement, delegate { });
			MailGestWrapper entree = new MailGestWrapper();
			entree.setWorkFolder(documents);
			entree.setCryptKey(MainWindowTests.MDP);
			entree.setNomBal("Entrée");
			Assert.Equal(0, entree.loadTocFile());
			foreach (string eml in new string[] { HPRIM, COURRIER })
			{
				EmailWrapper mail = new EmailWrapper(true);
				mail.initFromEml(eml, eml.Length);
				entree.putEmail(mail);
			}
			entree.destroy();

			string[][] vues = new string[4][];
			MainWindowTests.lancer(delegate(Form f)
			{
				// Any message box opened during the searches is closed without an answer.
				if (f.GetType().Name == "MessageBoxForm")
					f.Close();
				else
					MainWindowTests.motDePasse(MainWindowTests.MDP, delegate { })(f);
			}, delegate(MainWindow mw)
			{
				DataGridView grille = MainWindowTests.champ<DataGridView>(mw, "dataGridViewMailList");
				ToolStripTextBox recherche = MainWindowTests.champ<ToolStripTextBox>(mw, "toolStripTextBoxSearch");
				// la liste après la recherche de texte (ou son annulation), quand elle compte n lignes
				Func<Action, int, string[]> vue = delegate(Action chercher, int n)
				{
					chercher();
					// Pumps messages until the grid has n rows or 10 s have passed; on a timeout
					// it returns whatever is shown, so the assertion reports the mismatch instead
					// of hanging.
					Stopwatch s = Stopwatch.StartNew();
					while (grille.RowCount != n && s.ElapsedMilliseconds < 10000)
						Application.DoEvents();
					return grille.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["subject"].Value).ToArray();
				};
				// Header-only mode: confrere gives 1 row, glycemie gives 0.
				MainWindowTests.appeler(mw, "rechercheRapToolStripMenuItem_Click", null, EventArgs.Empty);
				vues[0] = vue(delegate { recherche.Text = "confrere"; }, 1);
				vues[1] = vue(delegate { recherche.Text = "glycemie"; }, 0);
				MainWindowTests.appeler(mw, "rerchercheCompleteToolStripMenuItem_Click", null, EventArgs.Empty);
				// Full mode finds the body text despite the different case.
				vues[2] = vue(delegate { recherche.Text = "GLYCEMIE"; }, 1);
				// Cancelling brings back both messages.
				vues[3] = vue(delegate { MainWindowTests.appeler(mw, "toolStripButtonAnnulerRechercher_Click", null, EventArgs.Empty); }, 2);
			});
			Assert.Equal(new string[][] { new[] { "Compte rendu" }, new string[0], new[] { "Resultats" }, new[] { "Compte rendu", "Resultats" } }, vues);
		}
	}
}
